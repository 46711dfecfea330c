using UnityEngine;
using Xunit;

/// <summary>
/// The drag race scene as the inspector wires it: the player's car, the rival (its own root), the
/// main camera with the Starter, the pedal, the meters, the shift and nitro buttons, the finish.
/// </summary>
public class DragRaceTests : GameTest {

	static readonly int[] Gears = { 10, 14, 18, 22, 26 };
	static readonly Color[] Bands = { new Color(1, 1, 0), new Color(0, 1, 0), new Color(1, 0, 0) };
	FF_DragCarController car;
	FF_DragAIController rival;
	EnemyMeterScript rivalMeter;
	Starter starter;
	MeterScript meter;
	GasPedal pedal;
	FF_ShiftGear shift;
	FF_NosButton nos;
	FinishLine finish;
	ScoreManager score;
	GameObject root, enemy, playerHit, enemyHit;

	static GameObject Tagged (string name, string tag, GameObject parent) {
		GameObject go = Make(name, parent);
		go.tag = tag;
		return go;
	}

	static GameObject[] Hidden (string name, int count, GameObject parent) {
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++)
			list[i] = Make(name + i, parent, false);
		return list;
	}

	static GameObject Animated (string name, string tag, GameObject parent) {
		GameObject go = Tagged(name, tag, parent);
		go.AddComponent<Animation>();
		return go;
	}

	/// <summary>Lays out the scene, activates it; the first frame runs every Start.</summary>
	void LayOut (bool easy = false) {
		root = Make("Drag", null, false);
		enemy = Tagged("Enemy", "Enemy", null);
		enemy.SetActive(false);
		Transform line = Make("Finish", root).transform;
		line.position = new Vector3(0, 0, 400);

		GameObject player = Tagged("Player", "Player", root);
		car = player.AddComponent<FF_DragCarController>();
		player.AddComponent<AudioSource>();
		car.CarName = "Car";
		car.GearSpeed = (int[])Gears.Clone();
		car.MaxSpeed = 130;
		car.BrakePower = 20;
		car.Wheeles = new[] { Animated("Wheel", "Untagged", player) };
		car.Anim = Animated("Body", "Untagged", player);
		car.SpeedFx = Make("SpeedFx", player, false);
		car.FinisObj = line;
		car.Nos_Multiplier = new[] { 2f, 2.5f };
		car.Exhausts = new[] { Make("Exhaust", player) };
		car.NosEffect = Hidden("Nos", 1, player);
		car.TireScreech = Make("Tires", player).AddComponent<AudioSource>();
		playerHit = Tagged("Collider", "PlayerCar", player);
		playerHit.AddComponent<BoxCollider>();
		GameObject target = Animated("Camera Target", "CameraTarget", player);

		rival = enemy.AddComponent<FF_DragAIController>();
		enemy.transform.position = new Vector3(4, 0, 0);
		rival.GearSpeed = new int[5];
		rival.BrakePower = 20;
		rival.Wheeles = new[] { Animated("Wheel", "Untagged", enemy) };
		rival.Anim = Animated("Body", "Untagged", enemy);
		rival.FinisObj = line;
		rival.isEasy = easy;
		rival.isBoss = !easy;
		enemyHit = Tagged("Collider", "EnemyCar", enemy);
		enemyHit.AddComponent<BoxCollider>();

		foreach (string tag in new[] { "PlayerCarEntry", "EnemyCarEntry", "CamPivot" }) {
			AnimSpeed entry = Animated(tag, tag, root).AddComponent<AnimSpeed>();
			entry.AnimName = "Entry";
			entry.enabled = false;
		}
		Tagged("Engine", "EngineAudio", root).AddComponent<AudioSource>().mute = true;
		Tagged("Enemy Engine", "EnemyAudio", root).AddComponent<AudioSource>().mute = true;
		Make("Interstitial Ad").AddComponent<AdManager>();
		score = Make("ScoreManager", root).AddComponent<ScoreManager>();
		score.GoldAmount = 5;

		GameObject cam = Tagged("Main Camera", "MainCamera", root);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<AudioSource>();
		Animation clips = cam.AddComponent<Animation>();
		foreach (string clip in new[] { "CutSceneCam1", "CutSceneCam2", "CutSceneCam3", "CamLookAt", "CamToCar" })
			clips.AddClip(clip, 0.5f);
		starter = cam.AddComponent<Starter>();
		starter.countMax = 3;
		starter.LabelsObjs = Hidden("Count", 4, root);
		starter.UIContents = Hidden("Content", 2, root);
		starter.Tutorial = Hidden("Tutorial", 3, root);
		starter.fillCheck = true;
		starter.UITimer = Make("Timer", root).AddComponent<RaceTimer>();
		starter.UITimer.myTimerLabel = Label("Time", root);
		starter.PlayerFill = car.PosFill = Sprite("Player Pos", root);
		starter.EnemyFill = rival.PosFill = Sprite("Enemy Pos", root);
		car.PercentageLabel = Label("Percent", root);
		starter.PlayerFill.fillAmount = starter.EnemyFill.fillAmount = 0;

		GameObject hud = starter.UIContents[1];
		pedal = starter.UIContents[0].AddComponent<GasPedal>();
		meter = Make("Meter", hud).AddComponent<MeterScript>();
		pedal.myMeter = meter;
		starter.myMeter = meter.gameObject;
		meter.GasFill = Sprite("Gas", hud);
		meter.Needle = Make("Needle", hud).transform;
		meter.GearLabel = Label("Gear", hud);
		meter.FillColors = Bands;
		meter.ShiftUI = Hidden("ShiftUI", 3, hud);
		meter.Launch_Zone = Make("Launch Zone", hud);
		meter.End_Zone = Make("End Zone", hud, false);
		meter.Top_Glow = Sprite("Glow", hud);
		meter.HandbrakeGlow = Make("Handbrake", hud, false);
		meter.ScoreManager = score.gameObject;
		rivalMeter = Make("Enemy Meter", hud).AddComponent<EnemyMeterScript>();
		rival.myMeter = rivalMeter;
		rivalMeter.GasFill = rival.GasFill = Sprite("Enemy Gas", hud);
		meter.GasFill.fillAmount = rival.GasFill.fillAmount = 0.2f;

		starter.GearButton = meter.GearButton = Make("Gear Button", hud, false);
		starter.GearButton.AddComponent<BoxCollider>();
		shift = starter.GearButton.AddComponent<FF_ShiftGear>();
		shift.myMeter = meter;
		shift.shiftDelay = 0.4f;
		shift.MaxGears = 5;
		shift.currentGear = 1;
		GearEffect effect = starter.GearButton.AddComponent<GearEffect>();
		effect.CamTarget = target.transform;
		effect.anims = new[] { "Shake" };

		starter.NosButton = meter.NOS_Button = Make("Nos Button", hud, false);
		nos = starter.NosButton.AddComponent<FF_NosButton>();
		starter.NosButton.AddComponent<Animation>();
		starter.NosButton.AddComponent<AudioSource>();
		nos.Fillbar = Sprite("Nos Bar", hud);
		nos.NosEffect = Make("Nos Flash", hud, false);
		nos.myMeter = meter;
		nos.NosAudio = new AudioClip();

		finish = line.gameObject.AddComponent<FinishLine>();
		line.gameObject.AddComponent<AudioSource>();
		finish.FinishCam = Make("Finish Cam", root, false);
		finish.NosEffect = nos.NosEffect;
		finish.myMeter = meter;
		finish.EnemyMeter = rivalMeter;
		finish.MeterSpeed = 60;
		finish.WinClip = new AudioClip();
		finish.LoseClip = new AudioClip();
		finish.UIContents = starter.UIContents;
		finish.scoreManager = score;
		finish.BonusLabel = Label("Bonus", root);
		finish.CopsLabel = Label("Cops", root);
		finish.DriftLabel = Label("Drift", root);
		finish.TotalLabel = Label("Total", root);
		finish.ModsLabel = Label("Mods", root);
		finish.FinishTitle = Label("Title", root);
		finish.GoldLabel = Label("Gold", root);
		finish.FinishMenu = Make("Finish Menu", root, false);
		finish.RewardScreen = Make("Reward", root, false);
		finish.TitleMain = Make("Title Main", root, false);
		finish.Totalbase = Make("Total Base", root, false);

		root.SetActive(true);
		enemy.SetActive(true);
		Host.Frame();
	}

	[Fact]
	public void UpgradesAddToTheGearsOnceAndTheRivalRunsOneBelow () {
		PlayerPrefs.SetInt("CarEngineLvl", 2);
		PlayerPrefs.SetInt("CarGearLvl", 1);
		LayOut();
		Assert.Equal(new[] { 13, 17, 21, 25, 29 }, car.GearSpeed);
		Assert.Equal(8.3f, car.Perfect_multiplier, 4);
		Assert.Equal(new[] { 12, 16, 20, 24, 28 }, rival.GearSpeed);
	}
}
