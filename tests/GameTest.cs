using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh world: no objects, time 0, no saved settings, a fixed random seed
/// and no race set up. The helpers lay out objects as a scene would hold them.
/// </summary>
public abstract class GameTest : IDisposable {

	protected GameTest () {
		Host.Reset();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(1);
		GameManager.GameType = "";
		GameManager.RaceTitle = GameManager.RaceDetail = GameManager.BPCarName = GameManager.BPDisplayName = "";
		GameManager.MissionName = GameManager.MissionTimeLabel = "";
		GameManager.myBonus = GameManager.MissionTime = GameManager.DeliveryHealth = GameManager.MissionIndex = GameManager.EnemyPR = 0;
		GameManager.RewardBluePrint = GameManager.isGold = GameManager.AlreadyPlayed = GameManager.FromStory = false;
		CarActivator.PlayerIndex = CarActivator.EnemyIndex = 0;
		LoadLevel.LevelName = null;
	}

	public void Dispose () {
		Host.Reset();
	}

	/// <summary>A new object under parent; inactive when asked, so fields can be wired first.</summary>
	protected static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		go.SetActive(active);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	protected static UILabel Label (string name, GameObject parent = null) {
		return Make(name, parent).AddComponent<UILabel>();
	}

	protected static UISprite Sprite (string name, GameObject parent = null) {
		return Make(name, parent).AddComponent<UISprite>();
	}

	/// <summary>A button's press effect: inactive, with a 0.6 s "ButtonEffect" clip.</summary>
	protected static GameObject Effect (GameObject parent = null) {
		GameObject effect = Make("Button Effect", parent, false);
		effect.AddComponent<Animation>().AddClip("ButtonEffect", 0.6f);
		return effect;
	}

	/// <summary>The main camera with its Animation.</summary>
	protected static Animation MainCamera () {
		GameObject cam = Make("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam.AddComponent<Animation>();
	}

	protected static void Click (Component target) {
		UICamera.Click(target.gameObject);
	}

	/// <summary>Clicks and steps past the button effect's sixth of 0.6 s.</summary>
	protected static void ClickThrough (Component target) {
		Click(target);
		Host.Seconds(0.2f);
	}
}
