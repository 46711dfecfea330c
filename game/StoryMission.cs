using UnityEngine;
using System.Collections;

/// <summary>
/// A mission entry of the story menu: a tap sets this mission's race in GameManager and
/// CarActivator, then shows the race details, whose race button loads LevelName.
/// </summary>
[System.Serializable]
public class StoryMission : MonoBehaviour {
	
	public GameObject ButtonEffect;
	public GameObject RaceDetails;
	public SendLevelName LevelButton;
	public string LevelName;
	
	/// <summary>"Mission", "TimeTrial" or "Delivery".</summary>
	public string GameType;
	public string RaceTitle;
	public string RaceDetail;
	public int MissionIndex;
	public string MissionName;
	public int myBonus;
	public bool isGold;
	public bool RewardBluePrint;
	public string BPDisplayName;
	public string BPCarName;
	public int MissionTime;
	public string MissionTimeLabel;
	public int DeliveryHealth;
	public int EnemyIndex;
	public int EnemyPR;
	
	public IEnumerator OnClick () {
		
		GameManager.GameType = GameType;
		GameManager.RaceTitle = RaceTitle;
		GameManager.RaceDetail = RaceDetail;
		GameManager.MissionIndex = MissionIndex;
		GameManager.MissionName = MissionName;
		// A mission before the saved one is a replay: no gold, no blueprints, no progress.
		GameManager.AlreadyPlayed = MissionIndex < PlayerPrefs.GetInt("CurrentMission");
		
		GameManager.myBonus = myBonus;
		GameManager.isGold = isGold;
		GameManager.RewardBluePrint = RewardBluePrint;
		GameManager.BPDisplayName = BPDisplayName;
		GameManager.BPCarName = BPCarName;
		
		GameManager.MissionTime = MissionTime;
		GameManager.MissionTimeLabel = MissionTimeLabel;
		GameManager.DeliveryHealth = DeliveryHealth;
		GameManager.EnemyPR = EnemyPR;
		
		CarActivator.PlayerIndex = PlayerPrefs.GetInt("SelectedIndex");
		CarActivator.EnemyIndex = EnemyIndex;
		
		// The race details and their button are shared by every mission, so the level goes on the button.
		LevelButton.LevelName = LevelName;
		
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6f);
		
		// GetDetails reads the title and detail when the panel opens.
		RaceDetails.SetActive(true);
	}
}
