/*
 * Builds a street race scene by hand and drives it with simulated time and SendMessage, checking
 * the countdown, car and rival tuning, timer, progress and wrong way, reset, cops, cargo damage,
 * the finish and saving. Lay wires every component under an inactive root and activates it last.
 * Started adds saved Button controls and runs the start through the countdown. Finished builds on
 * Started and crosses the line. GameManager statics and PlayerPrefs must be set before Lay, since
 * several tests assert on the tuning right after it with no frame run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StreetRaceTests : GameTest {

	/// <summary>The race scene's objects the tests look at.</summary>
	class Race {
		public GameObject[] Labels, Instructions, CopCases, Waypoints, PlayerCars, EnemyCars;
		public GameObject Player, Enemy, Camera, ControlsMenu, Hud, WrongWay, FinishMenu, TitleMain, Totalbase, Reward, Notice, DamageBase, HealthBase;
		public RaceStarter Starter;
		public RaceTimer Timer;
		public CopsManager Cops;
		public ScoreManager Score;
		public FInishLine Finish;
		public CarReset ResetButton;
		public UISprite Nos, Cargo;
		public UILabel Percent, CargoLabel, NoticeLabel, DamageLabel;
		public AudioSource Radio;
		public BoxCollider PlayerTrigger, EnemyTrigger;
	}

	/// <summary>
	/// The false flag leaves the object inactive, so its components start only once an active
	/// ancestor turns on.
	/// </summary>
	static GameObject Off (string name, GameObject parent) {
		return Make(name, parent, false);
	}

	/// <summary>A car tagged Player or Enemy with its controller and a trigger collider tagged PlayerCar or EnemyCar.</summary>
	static GameObject Car (string name, string tag, GameObject parent) {
		// The baseline top speed of 200 is what tuning changes. The player test expects 230 for a
		// GTR saved at PR 530 against a stock PR of 500.
		GameObject car = Off(name, parent);
		car.tag = tag;
		car.AddComponent<RCC_CarControllerV3>().maxspeed = 200f;
		// This child holds the only BoxCollider that Car adds, and Lay later takes it as the car's
		// trigger for the finish line and cop cases.
		Make(tag + "Car", car).AddComponent<BoxCollider>().tag = tag + "Car";
		return car;
	}

	/// <summary>Lays out the street race scene (four waypoints, two player and two rival cars), wired as the inspector would, and activates it.</summary>
	static Race Lay () {
		Race r = new Race();
		GameObject root = Off("DayTrack", null);
		// The ad manager sits outside the root and so is active at once.
		Make("Interstitial Ad").AddComponent<AdManager>();
		GameObject container = Make("WayPoint Container", root);
		// The waypoints lie at z 20, 40, 60 and 80. Resets in the tests land on these values.
		r.Waypoints = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			r.Waypoints[i] = Make("WayPoint " + i, container);
			r.Waypoints[i].transform.position = new Vector3(0f, 0f, 20f * (i + 1));
		}
		r.Camera = Make("Main Camera", root);
		r.Camera.AddComponent<RCC_Camera>();
		r.Camera.AddComponent<AudioSource>();

		// The HUD starts hidden, and the countdown turns it on when the 2 label shows.
		GameObject hud = r.Hud = Off("HUD", root);
		r.WrongWay = Off("Wrong Way", hud);
		r.Percent = Label("Percent", hud);
		r.Cargo = Sprite("Cargo Bar", hud);
		r.CargoLabel = Label("Cargo", hud);
		r.Timer = Label("Timer", hud).gameObject.AddComponent<RaceTimer>();
		r.Timer.myTimerLabel = r.Timer.GetComponent<UILabel>();
		r.Nos = Sprite("Nos Bar", hud);
		// The bar starts empty. The countdown test expects about 0.053 after 1.04 s of control.
		r.Nos.fillAmount = 0f;
		NosButton nos = Make("Nos Button", hud).AddComponent<NosButton>();
		nos.NosBar = r.Nos;
		GameObject reset = Make("Reset Button", hud);
		reset.AddComponent<BoxCollider>();
		reset.AddComponent<UIButton>();
		r.ResetButton = reset.AddComponent<CarReset>();

		r.Score = Make("Score", root).AddComponent<ScoreManager>();
		// These 5 gold are what the gold test expects paid on a first play.
		r.Score.GoldAmount = 5;
		ShowNotification note = Make("Notifications", root).AddComponent<ShowNotification>();
		note.scoreManager = r.Score;
		note.@base = r.Notice = Off("Notice", note.gameObject);
		note.NotifyLabel = r.NoticeLabel = Label("Notice Label", r.Notice);
		note.DamageBase = r.DamageBase = Off("Damage Notice", note.gameObject);
		note.DamageLabel = r.DamageLabel = Label("Damage Label", r.DamageBase);

		CopsManager cops = r.Cops = Make("Cops", root).AddComponent<CopsManager>();
		r.Radio = cops.gameObject.AddComponent<AudioSource>();
		cops.FirstChatter = new[] { new AudioClip(), new AudioClip() };
		cops.LowRoadBlock = new AudioClip();
		cops.RoadBlock = new AudioClip();
		cops.notificationManager = note;
		r.CopCases = new GameObject[2];
		// Case 0 sends LowRoadBlocks and case 1 sends RequestRoadBlock. The cop test expects the
		// radio to play LowRoadBlock and then RoadBlock in that order.
		string[] calls = { "LowRoadBlocks", "RequestRoadBlock" };
		for (int i = 0; i < 2; i++) {
			r.CopCases[i] = Off("Cop Case " + i, root);
			r.CopCases[i].AddComponent<BoxCollider>();
			msgToCopManager message = r.CopCases[i].AddComponent<msgToCopManager>();
			message.copManager = cops.gameObject;
			message.Msg = calls[i];
		}
		cops.CopCases = r.CopCases;

		CarActivator enemies = Make("Enemy Cars", root).AddComponent<CarActivator>();
		enemies.isAI = true;
		enemies.Cars = r.EnemyCars = new[] { Car("Rival 0", "Enemy", enemies.gameObject), Car("Rival 1", "Enemy", enemies.gameObject) };
		foreach (GameObject car in r.EnemyCars)
			car.AddComponent<AiCarReset>().enabled = false;
		CarActivator players = Make("Player Cars", root).AddComponent<CarActivator>();
		players.Cars = r.PlayerCars = new[] { Car("BRZ", "Player", players.gameObject), Car("GTR", "Player", players.gameObject) };
		foreach (GameObject car in r.PlayerCars) {
			GetUpgrades upgrades = car.AddComponent<GetUpgrades>();
			// The car's name forms the saved key, so the GTR reads "GTRCarPR". StockPR 500 stands
			// in when none is saved.
			upgrades.CarName = car.name;
			upgrades.StockPR = 500;
			upgrades.EnemyActivator = enemies;
			car.AddComponent<CarResetAndWrongWay>().WrongWayHUD = r.WrongWay;
			car.AddComponent<PercentageCalculate>().PercentLabel = r.Percent;
			DeliveryDamage damage = car.AddComponent<DeliveryDamage>();
			damage.DamageLabel = r.CargoLabel;
			damage.bar = r.Cargo;
			damage.NotificationManager = note;
		}

		RaceStarter s = r.Starter = Make("Race Starter", root).AddComponent<RaceStarter>();
		s.countMax = 3;
		// Index 0 is GO and indexes 1 to 3 are the numbers. The countdown shows Labels[3], then
		// Labels[2], then Labels[0].
		s.LabelsObjs = r.Labels = new[] { Off("GO", root), Off("1", root), Off("2", root), Off("3", root) };
		s.UIContents = new[] { hud };
		// Index 0 (Button) and 1 (Tilt) match the type passed to ShowInstructionsAndStart.
		s.InstructionMenu = r.Instructions = new[] { Off("Button Instructions", root), Off("Tilt Instructions", root) };
		s.ControlsMenu = r.ControlsMenu = Off("Controls Menu", root);
		s.FollowCamera = r.Camera;
		s.UITimer = r.Timer;
		s.nosButton = nos;
		s.copManager = cops;

		FInishLine f = r.Finish = Make("Finish Line", root).AddComponent<FInishLine>();
		f.MainCam = r.Camera;
		f.scoreManager = r.Score;
		f.TimerObj = r.Timer;
		f.FinishMenu = r.FinishMenu = Off("Finish Menu", root);
		f.FinishTitle = Label("Title", r.FinishMenu);
		f.TitleMain = r.TitleMain = Off("Title Main", r.FinishMenu);
		f.BonusLabel = Label("Bonus", r.FinishMenu);
		f.CopsLabel = Label("Cops", r.FinishMenu);
		f.DriftLabel = Label("Drift", r.FinishMenu);
		f.ModsLabel = Label("Mods", r.FinishMenu);
		f.Totalbase = r.Totalbase = Off("Total", r.FinishMenu);
		f.TotalLabel = Label("Total Label", r.Totalbase);
		f.GoldBase = Off("Gold", r.FinishMenu);
		f.GoldLabel = Label("Gold Label", f.GoldBase);
		f.RewardScreen = r.Reward = Off("Reward Screen", root);
		f.TargetTimerBase = Off("Target Time", hud);
		f.MissionTimeLabel = Label("Target Time Label", f.TargetTimerBase);
		f.CarHealthBase = r.HealthBase = Off("Car Health", hud);
		f.WinClip = new AudioClip();
		f.LoseClip = new AudioClip();
		f.audioSource = f.gameObject.AddComponent<AudioSource>();

		// FindWithTag finds only active objects, so Player and Enemy are the cars that
		// CarActivator left on. Enemy is null when no rival is active.
		root.SetActive(true);
		r.Player = GameObject.FindWithTag("Player");
		r.Enemy = GameObject.FindWithTag("Enemy");
		// Index 0 is the child trigger that Car adds.
		r.PlayerTrigger = r.Player.GetComponentsInChildren<BoxCollider>()[0];
		if (r.Enemy != null)
			r.EnemyTrigger = r.Enemy.GetComponentsInChildren<BoxCollider>()[0];
		return r;
	}

	static RCC_CarControllerV3 Rcc (GameObject car) {
		return car.GetComponent<RCC_CarControllerV3>();
	}

	/// <summary>A started race two seconds on: the cargo takes its damage, the rival crosses first if asked, then the player.</summary>
	static Race Finished (string type, bool rivalFirst = false, float damage = 0f) {
		Race r = Started(type);
		Host.Seconds(2f);
		// Damage is sent even when it is 0. Only a Delivery turns it into lost cargo health.
		r.Player.SendMessage("GetDamage", damage);
		// In a Mission, the rival crossing first makes the player's crossing a loss.
		if (rivalFirst)
			r.Finish.SendMessage("OnTriggerEnter", r.EnemyTrigger);
		r.Finish.SendMessage("OnTriggerEnter", r.PlayerTrigger);
		return r;
	}

	/// <summary>A later race of the type with Button controls saved: the start animation's event, then the countdown through.</summary>
	static Race Started (string type) {
		GameManager.GameType = type;
		PlayerPrefs.SetString("ControlsShown", "Yes");
		PlayerPrefs.SetString("Controls", "Button");
		PlayerPrefs.SetString("ButtonIntstruction", "Shown");
		Race r = Lay();
		Host.Frame();
		r.Starter.SendMessage("StartAnim");
		// The countdown runs 1.32 s to the 3, 1 s to the 2, 2 s to GO and 1 s more to control,
		// 5.32 s in all, so the race is live on return.
		Host.Seconds(5.32f);
		return r;
	}

	[Fact]
	public void EachControlTypeShowsItsInstructionsOnFirstRaceAndCountsDownAtOnceLater () {
		GameManager.GameType = "Mission";
		for (int type = 0; type < 2; type++) {
			PlayerPrefs.DeleteAll();
			for (int race = 0; race < 2; race++) {
				Host.Reset();
				Race r = Lay();
				Host.Frame();
				r.Starter.SendMessage("StartAnim");
				if (race == 0) {
					Host.Seconds(0.3f);
					Assert.True(r.ControlsMenu.activeSelf);
					r.Starter.SendMessage("ShowInstructionsAndStart", type);
					Host.Seconds(0.3f);
					Assert.False(r.ControlsMenu.activeSelf);
					Assert.True(r.Instructions[type].activeSelf);
					Assert.False(r.Instructions[1 - type].activeSelf);
					r.Starter.SendMessage("HideInstructions");
					Assert.False(r.Instructions[type].activeSelf);
				}
				Host.Seconds(1.32f);
				Assert.False(r.ControlsMenu.activeSelf);
				Assert.False(r.Instructions[type].activeSelf);
				Assert.True(r.Labels[3].activeSelf);
			}
		}
	}

	[Fact]
	public void CarsShowThePickedPlayerAndRivalAndThePlayerGainsItsPR () {
		GameManager.GameType = "Mission";
		GameManager.EnemyPR = 520;
		// Index 1 picks the second car of each set, the GTR and Rival 1, so only those are active.
		CarActivator.PlayerIndex = CarActivator.EnemyIndex = 1;
		PlayerPrefs.SetInt("GTRCarPR", 530);
		Race r = Lay();
		Assert.Equal(new[] { false, true, false, true }, new[] { r.PlayerCars[0].activeSelf, r.PlayerCars[1].activeSelf, r.EnemyCars[0].activeSelf, r.EnemyCars[1].activeSelf });
		Assert.Equal(230f, Rcc(r.Player).maxspeed);
		Assert.InRange(Rcc(r.Enemy).maxspeed, 216f, 223f);
	}

	[Fact]
	public void RivalIsTunedToLoseBelowThePlayersPROrInWelcomeElseToWin () {
		// game type, saved PR of the BRZ (0: none, so its stock 500), rival's PR, rival's top speed range
		foreach (var (type, pr, rival, low, high) in new[] { ("Mission", 530, 529, 216f, 223f), ("Multiplayer", 0, 500, 280f, 319f), ("Welcome", 0, 900, 120f, 120f) }) {
			Host.Reset();
			PlayerPrefs.DeleteAll();
			if (pr > 0)
				PlayerPrefs.SetInt("BRZCarPR", pr);
			GameManager.GameType = type;
			GameManager.EnemyPR = rival;
			Race r = Lay();
			Assert.InRange(Rcc(r.Enemy).maxspeed, low, high);
			// Only the winning tune, the one above 250, expects torque 2200. The others expect 0.
			Assert.Equal(low > 250f ? 2200f : 0f, Rcc(r.Enemy).engineTorque);
		}
	}

	[Fact]
	public void FirstRaceShowsControlsAndInstructionsThenCountsDownAndHandsOverControl () {
		GameManager.GameType = "Welcome";
		Race r = Lay();
		Host.Frame();
		r.Starter.SendMessage("StartAnim");
		// Before the countdown ends, neither car can be driven, yet the camera already follows the
		// player.
		Assert.False(Rcc(r.Player).canControl || Rcc(r.Enemy).canControl);
		Assert.Equal(r.Player.transform, r.Camera.GetComponent<RCC_Camera>().playerCar);
		Host.Seconds(0.3f);
		Assert.True(r.ControlsMenu.activeSelf);
		r.Starter.SendMessage("ShowInstructionsAndStart", 1);
		Host.Seconds(0.3f);
		Assert.True(r.Instructions[1].activeSelf);
		r.Starter.SendMessage("HideInstructions");
		Host.Seconds(1.32f);
		Assert.True(r.Labels[3].activeSelf);
		Assert.False(r.Hud.activeSelf);
		Host.Seconds(1f);
		Assert.False(r.Labels[3].activeSelf);
		Assert.True(r.Labels[2].activeSelf && r.Hud.activeSelf);
		Host.Seconds(2f);
		Assert.True(r.Labels[0].activeSelf);
		Assert.False(Rcc(r.Player).canControl);
		Host.Seconds(1f);
		Assert.False(r.Labels[0].activeSelf);
		Assert.True(Rcc(r.Player).canControl && Rcc(r.Enemy).canControl);
		// The rival is flipped upside down, and the test expects it upright within 1.04 s of
		// control.
		r.Enemy.transform.rotation = Quaternion.Euler(180f, 0f, 0f);
		Host.Seconds(1.04f);
		Assert.True(Vector3.Angle(r.Enemy.transform.up, Vector3.up) < 1f);
		// The label shows minutes, seconds and tenths: 1.04 s reads "00:01:0".
		Assert.Equal("00:01:0", r.Timer.myTimerLabel.text);
		Assert.InRange(r.Nos.fillAmount, 0.052f, 0.054f);
	}

	[Fact]
	public void TimerCountsFromTheStartAndTheFinishKeepsTheMissionTime () {
		Race r = Started("Mission");
		// 3268 frames come to about 65.36 s, as the 65350 to 65370 ms range checked below shows.
		Host.Frames(3268);
		Assert.Equal("01:05:3", r.Timer.myTimerLabel.text);
		r.Finish.SendMessage("OnTriggerEnter", r.PlayerTrigger);
		Host.Seconds(1f);
		// Crossing the finish freezes the label at the time reached.
		Assert.Equal("01:05:3", r.Timer.myTimerLabel.text);
		Assert.InRange(PlayerPrefs.GetInt("MissionTime"), 65350, 65370);
	}

	[Theory]
	[InlineData("Mission", "MissionTime")]
	[InlineData("TimeTrial", "TrialTime")]
	public void StopTimerKeepsTheBestTime (string gameType, string key) {
		GameManager.GameType = gameType;
		RaceTimer timer = Label("Timer").gameObject.AddComponent<RaceTimer>();
		timer.myTimerLabel = timer.GetComponent<UILabel>();
		// Runs of 2 s, 3 s and 1 s keep 2, 2 and 1. The saved best is in milliseconds and may fall
		// up to 30 ms short.
		foreach (var (seconds, best) in new[] { (2f, 2f), (3f, 2f), (1f, 1f) }) {
			timer.StartNow();
			Host.Seconds(seconds);
			timer.StopTimer();
			Assert.InRange(PlayerPrefs.GetInt(key), best * 1000 - 30, best * 1000);
		}
	}

	[Fact]
	public void ProgressCountsWaypointsAndResetPutsAWrongWayCarOnItsLastWaypoint () {
		Race r = Started("Mission");
		Assert.Equal("0", r.Percent.text);
		for (int lap = 0; lap < 2; lap++)
			for (int i = 0; i < 4 - lap * 2; i++) {
				r.Player.transform.position = r.Waypoints[i].transform.position;
				Host.Frames(2);
				if (lap == 0 && i == 1)
					Assert.Equal("50", r.Percent.text);
			}
		Assert.Equal("100", r.Percent.text);
		Assert.False(r.WrongWay.activeSelf);
		r.Player.transform.position = new Vector3(0f, 0f, 50f);
		r.Player.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		Host.Frame();
		Assert.True(r.WrongWay.activeSelf);
		// A click right after the wrong way shows leaves the car at z 50.
		Click(r.ResetButton);
		Assert.Equal(50f, r.Player.transform.position.z);
		Host.Seconds(8f);
		Click(r.ResetButton);
		Host.Frame();
		// Eight seconds on, a click moves the car to z 40. That is waypoint 1, the last one it
		// visited.
		Assert.Equal(40f, r.Player.transform.position.z);
		Assert.False(r.WrongWay.activeSelf);
	}

	[Fact]
	public void WrongWayShowsOnlyPastMaxAngleFromTheLastWaypoint () {
		Race r = Lay();
		// Within 90 degrees either side the sign stays hidden, and at 91 it shows.
		foreach (var (yaw, shown) in new[] { (90f, false), (91f, true), (-91f, true), (0f, false) }) {
			r.Player.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
			Host.Frame();
			Assert.Equal(shown, r.WrongWay.activeSelf);
		}
	}

	[Fact]
	public void ResetWorksOncePerFourSecondsAndEachPressLocksTheButtonForTen () {
		Race r = Started("Mission");
		r.Player.transform.position = r.Waypoints[0].transform.position;
		Host.Seconds(7.1f);
		r.Player.transform.position = new Vector3(0f, 0f, 30f);
		// At 7.1 s a reset moves the car from z 30 back to waypoint 0 at z 20.
		Click(r.ResetButton);
		Assert.Equal(20f, r.Player.transform.position.z);
		r.Player.transform.position = new Vector3(0f, 0f, 30f);
		// A second reset at once is ignored, and one 4 s later works.
		r.Player.SendMessage("ResetCar");
		Assert.Equal(30f, r.Player.transform.position.z);
		Host.Seconds(4f);
		r.Player.SendMessage("ResetCar");
		Assert.Equal(20f, r.Player.transform.position.z);
		// The press locks the button for 10 s: 4 s plus 5.98 s still shows it disabled, and the
		// next frame enables it.
		Host.Seconds(5.98f);
		Assert.False(r.ResetButton.GetComponent<UIButton>().isEnabled);
		Host.Frame();
		Assert.True(r.ResetButton.GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void CopTriggersCallTheCopsWhoseNoticeAddsToTheCopScoreThenChatter () {
		Race r = Started("Mission");
		Assert.True(r.CopCases[0].activeSelf && r.CopCases[1].activeSelf);
		// A rival entering a cop case neither shows a notice nor removes the case.
		r.CopCases[0].SendMessage("OnTriggerEnter", r.EnemyTrigger);
		Host.Seconds(1.2f);
		Assert.False(r.Notice.activeSelf);
		Assert.True(r.CopCases[0].activeInHierarchy);
		int total = 0;
		for (int i = 0; i < 2; i++) {
			r.CopCases[i].SendMessage("OnTriggerEnter", r.PlayerTrigger);
			Host.Seconds(0.2f);
			Assert.True(r.Notice.activeSelf);
			// Each case the player passes adds 425 to 544 to the cop score, shows that amount in
			// the notice, and 1.5 s later hides the notice and removes the case.
			Assert.InRange(r.Score.CopScore - total, 425, 544);
			Assert.Equal("Cops Avoided + " + (r.Score.CopScore - total), r.NoticeLabel.text);
			total = r.Score.CopScore;
			Host.Seconds(1.5f);
			Assert.False(r.Notice.activeSelf);
			Assert.Null(GameObject.Find("Cop Case " + i));
		}
		Assert.Equal(new[] { r.Cops.LowRoadBlock, r.Cops.RoadBlock }, r.Radio.played);
		Host.Seconds(3f);
		// 3 s after the second road block, the radio plays a third clip taken from FirstChatter.
		Assert.Contains(r.Radio.played[2], r.Cops.FirstChatter);
	}

	[Fact]
	public void DeliveryDamageLowersTheCargoAndShowsTheNoticeOnlyInADelivery () {
		Race r = Started("Delivery");
		// A Delivery activates no rival.
		Assert.Null(r.Enemy);
		Assert.True(r.HealthBase.activeSelf);
		r.Player.SendMessage("GetDamage", 25f);
		Assert.Equal("75 %", r.CargoLabel.text);
		Assert.Equal(0.75f, r.Cargo.fillAmount);
		Assert.Equal("Damage  -25", r.DamageLabel.text);
		Host.Seconds(1.48f);
		Assert.True(r.DamageBase.activeSelf);
		Host.Frame();
		Assert.False(r.DamageBase.activeSelf);
		r.Player.SendMessage("GetDamage", 10.5f);
		// From 75, a hit of 10.5 leaves 64.5. The label shows 64 % and the notice shows -10, both
		// whole numbers.
		Assert.Equal("64 %", r.CargoLabel.text);
		Assert.Equal("Damage  -10", r.DamageLabel.text);
		Host.Reset();
		r = Started("Mission");
		r.Player.SendMessage("GetDamage", 25f);
		// In a Mission, damage leaves the cargo label empty and no damage or health display shows.
		Assert.Equal("", r.CargoLabel.text);
		Assert.False(r.DamageBase.activeSelf || r.HealthBase.activeSelf);
	}

	[Fact]
	public void PlayerFirstAcrossTheFinishWinsAndSaveScorePaysAndAdvancesTheMission () {
		GameManager.myBonus = 500;
		GameManager.MissionName = "Mission 1";
		Application.platform = RuntimePlatform.Android;
		Race r = Started("Mission");
		r.CopCases[0].SendMessage("OnTriggerEnter", r.PlayerTrigger);
		Host.Seconds(1.7f);
		int cops = r.Score.CopScore;
		r.Finish.SendMessage("OnTriggerEnter", r.PlayerTrigger);
		// Finish shows the title, bonus, cop score and their sum, here 500 plus the cops.
		Assert.Equal(new[] { "SUCCESS", "500", cops.ToString(), (500 + cops).ToString() }, new[] { r.Finish.FinishTitle.text, r.Finish.BonusLabel.text, r.Finish.CopsLabel.text, r.Finish.TotalLabel.text });
		Assert.Equal(new[] { r.Finish.WinClip }, r.Finish.audioSource.played);
		Assert.False(Rcc(r.Player).canControl || r.Player.GetComponent<CarResetAndWrongWay>().enabled || r.Camera.GetComponent<RCC_Camera>().enabled);
		Assert.True(r.FinishMenu.activeSelf && r.Camera.GetComponent<AudioSource>().mute);
		Host.Seconds(0.5f);
		// The main title shows at 0.5 s and the total at 1 s, when AdCount is also saved.
		Assert.True(r.TitleMain.activeSelf);
		Assert.False(r.Totalbase.activeSelf);
		Host.Seconds(0.5f);
		Assert.True(r.Totalbase.activeSelf && PlayerPrefs.HasKey("AdCount"));
		r.Finish.SendMessage("OnTriggerEnter", r.EnemyTrigger);
		// The rival crossing after the player only stops its control.
		Assert.False(Rcc(r.Enemy).canControl);
		r.Finish.SendMessage("SaveScore");
		Assert.Equal(500 + cops, PlayerPrefs.GetInt("Money"));
		// From no saved mission, a win saves mission 1 and marks the mission name Win.
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentMission"));
		Assert.Equal("Win", PlayerPrefs.GetString("Mission 1"));
		Assert.True(r.Reward.activeSelf && GameManager.FromStory);
		Assert.False(r.FinishMenu.activeSelf);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void FinishDecidesByTargetTimeInATrialByHealthInADeliveryElseByWhoCrossesFirst () {
		// game type, target time in ms or health, damage taken, rival first, won
		foreach (var (type, target, damage, rivalFirst, won) in new[] { ("TimeTrial", 20000, 0f, false, true), ("TimeTrial", 1000, 0f, false, false), ("Delivery", 80, 20f, false, true), ("Delivery", 80, 21f, false, false), ("Mission", 0, 0f, true, false) }) {
			Host.Reset();
			GameManager.MissionTime = GameManager.DeliveryHealth = target;
			GameManager.myBonus = 500;
			Race r = Finished(type, rivalFirst, damage);
			Assert.Equal(type == "TimeTrial", r.Finish.TargetTimerBase.activeSelf);
			Assert.Equal(won ? "SUCCESS" : "FAILED", r.Finish.FinishTitle.text);
			Assert.Equal(won ? "500" : "0", r.Finish.TotalLabel.text);
			Assert.Equal(won ? r.Finish.WinClip : r.Finish.LoseClip, r.Finish.audioSource.clip);
		}
	}

	[Fact]
	public void GoldIsPaidOnlyWhenTheGoldRaceWasNotPlayedBefore () {
		GameManager.isGold = true;
		foreach (bool replay in new[] { false, true }) {
			Host.Reset();
			PlayerPrefs.DeleteAll();
			GameManager.AlreadyPlayed = replay;
			Race r = Finished("Mission");
			r.Finish.SendMessage("SaveScore");
			// Gold is paid only when the race was not played before.
			Assert.Equal(replay ? 0 : 5, PlayerPrefs.GetInt("Gold"));
		}
	}

	[Fact]
	public void AWinAdvancesTheMissionOnlyFromTheSavedOne () {
		// saved mission, mission played, saved mission after
		foreach (var (saved, played, after) in new[] { (2, 2, 3), (3, 1, 3) }) {
			Host.Reset();
			PlayerPrefs.SetInt("CurrentMission", saved);
			GameManager.MissionIndex = played;
			GameManager.MissionName = "Mission " + played;
			Finished("Delivery").Finish.SendMessage("SaveScore");
			Assert.Equal(after, PlayerPrefs.GetInt("CurrentMission"));
			Assert.Equal(saved == played ? "Win" : "", PlayerPrefs.GetString(GameManager.MissionName));
		}
	}

	[Fact]
	public void SaveScoreMarksWelcomeDoneOrAfterALossReloadsWelcomeOrGoesToTheGarage () {
		// A Welcome win loads nothing and saves Welcome as Done. A Welcome loss reloads DayTrack
		// through Loading, and a Mission loss goes to the Garage through Loading.
		foreach (var (type, rivalFirst, level) in new[] { ("Welcome", false, null), ("Welcome", true, "DayTrack"), ("Mission", true, "Garage") }) {
			Host.Reset();
			PlayerPrefs.DeleteAll();
			// LevelName is cleared on each pass so the assertion sees only this run's choice.
			LoadLevel.LevelName = null;
			SceneManager.LoadScene("DayTrack");
			Host.Frame();
			Finished(type, rivalFirst).Finish.SendMessage("SaveScore");
			Host.Frame();
			Assert.Equal(level, LoadLevel.LevelName);
			Assert.Equal(level == null ? "DayTrack" : "Loading", SceneManager.GetActiveScene().name);
			Assert.Equal(level == null ? "Done" : "", PlayerPrefs.GetString("Welcome"));
		}
	}

	[Fact]
	public void RemoveTagsClearsTheTagsOfTheDirectChildrenOnly () {
		GameObject model = Make("Car Model", null, false);
		GameObject body = Make("Body", model), wheel = Make("Wheel", model), nut = Make("Nut", wheel);
		body.tag = wheel.tag = nut.tag = "Player";
		model.AddComponent<RemoveTags>();
		model.SetActive(true);
		Host.Frame();
		// Body and Wheel are cleared, but Nut, a grandchild, keeps its Player tag.
		Assert.Equal(new[] { "Untagged", "Untagged", "Player" }, new[] { body.tag, wheel.tag, nut.tag });
	}
}
