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

	static GameObject Off (string name, GameObject parent) {
		return Make(name, parent, false);
	}

	/// <summary>A car tagged Player or Enemy with its controller and a trigger collider tagged PlayerCar or EnemyCar.</summary>
	static GameObject Car (string name, string tag, GameObject parent) {
		GameObject car = Off(name, parent);
		car.tag = tag;
		car.AddComponent<RCC_CarControllerV3>().maxspeed = 200f;
		Make(tag + "Car", car).AddComponent<BoxCollider>().tag = tag + "Car";
		return car;
	}

	/// <summary>Lays out the street race scene (four waypoints, two player and two rival cars), wired as the inspector would, and activates it.</summary>
	static Race Lay () {
		Race r = new Race();
		GameObject root = Off("DayTrack", null);
		Make("Interstitial Ad").AddComponent<AdManager>();
		GameObject container = Make("WayPoint Container", root);
		r.Waypoints = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			r.Waypoints[i] = Make("WayPoint " + i, container);
			r.Waypoints[i].transform.position = new Vector3(0f, 0f, 20f * (i + 1));
		}
		r.Camera = Make("Main Camera", root);
		r.Camera.AddComponent<RCC_Camera>();
		r.Camera.AddComponent<AudioSource>();

		GameObject hud = r.Hud = Off("HUD", root);
		r.WrongWay = Off("Wrong Way", hud);
		r.Percent = Label("Percent", hud);
		r.Cargo = Sprite("Cargo Bar", hud);
		r.CargoLabel = Label("Cargo", hud);
		r.Timer = Label("Timer", hud).gameObject.AddComponent<RaceTimer>();
		r.Timer.myTimerLabel = r.Timer.GetComponent<UILabel>();
		r.Nos = Sprite("Nos Bar", hud);
		r.Nos.fillAmount = 0f;
		NosButton nos = Make("Nos Button", hud).AddComponent<NosButton>();
		nos.NosBar = r.Nos;
		GameObject reset = Make("Reset Button", hud);
		reset.AddComponent<BoxCollider>();
		reset.AddComponent<UIButton>();
		r.ResetButton = reset.AddComponent<CarReset>();

		r.Score = Make("Score", root).AddComponent<ScoreManager>();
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
		s.LabelsObjs = r.Labels = new[] { Off("GO", root), Off("1", root), Off("2", root), Off("3", root) };
		s.UIContents = new[] { hud };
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

		root.SetActive(true);
		r.Player = GameObject.FindWithTag("Player");
		r.Enemy = GameObject.FindWithTag("Enemy");
		r.PlayerTrigger = r.Player.GetComponentsInChildren<BoxCollider>()[0];
		if (r.Enemy != null)
			r.EnemyTrigger = r.Enemy.GetComponentsInChildren<BoxCollider>()[0];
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
}
