/*
 * Drives the drag race scene frame by frame and checks the game's behaviour against timing and
 * score figures. LayOut builds the objects, wires them into the components' public fields and
 * steps one frame. Helpers then hold the pedal, tap buttons through UICamera, step frames until a
 * condition holds, or send OnTriggerEnter to the finish line in place of a physics contact. Tests
 * that depend on saved levels, ratings or GameManager statics set them before LayOut so they are
 * in place when the scene starts.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The drag race scene as the inspector wires it: the player's car, the rival (its own root), the
/// main camera with the Starter, the pedal, the meters, the shift and nitro buttons, the finish.
/// </summary>
public class DragRaceTests : GameTest {

	/// <summary>
	/// Player's speed per gear, copied into the car; tests compare both cars' arrays against it
	/// shifted by a level bonus or by one, e.g. a rival facing a player set to win runs 9, 13, 17,
	/// 21, 25.
	/// </summary>
	static readonly int[] Gears = { 10, 14, 18, 22, 26 };
	/// <summary>
	/// Meter fill colours by grade: index 0 yellow is early, 1 green is perfect, 2 red is late, as
	/// the grading theory pairs pedal fills of 0.52, 0.55 and 0.7 with them. Shift compares against
	/// these exactly.
	/// </summary>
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
		// The rival is a root of its own, switched off here and back on right after the main root
		// at the end, so both start in the same frame with every field below wired.
		enemy = Tagged("Enemy", "Enemy", null);
		enemy.SetActive(false);
		Transform line = Make("Finish", root).transform;
		// z = 400 is the distance Cross waits for before handing a car's collider to the finish
		// line.
		line.position = new Vector3(0, 0, 400);

		GameObject player = Tagged("Player", "Player", root);
		car = player.AddComponent<FF_DragCarController>();
		player.AddComponent<AudioSource>();
		car.CarName = "Car";
		// Cloned so the car's level bonuses never alter Gears, which later tests use as the base
		// for their expected arrays.
		car.GearSpeed = (int[])Gears.Clone();
		car.MaxSpeed = 130;
		car.BrakePower = 20;
		car.Wheeles = new[] { Animated("Wheel", "Untagged", player) };
		car.Anim = Animated("Body", "Untagged", player);
		car.SpeedFx = Make("SpeedFx", player, false);
		car.FinisObj = line;
		// Nitro strength by nitro level: level 0 gives 2 and level 2 gives 3, as the nitro test
		// checks.
		car.Nos_Multiplier = new[] { 2f, 2.5f, 3f };
		car.Exhausts = new[] { Make("Exhaust", player) };
		car.NosEffect = Hidden("Nos", 1, player);
		car.TireScreech = Make("Tires", player).AddComponent<AudioSource>();
		playerHit = Tagged("Collider", "PlayerCar", player);
		playerHit.AddComponent<BoxCollider>();
		GameObject target = Animated("Camera Target", "CameraTarget", player);

		rival = enemy.AddComponent<FF_DragAIController>();
		enemy.transform.position = new Vector3(4, 0, 0);
		// Left at zeros; the tests expect the rival to end up with the player's gear speeds one
		// above or below each, so these are replaced.
		rival.GearSpeed = new int[5];
		rival.BrakePower = 20;
		rival.Wheeles = new[] { Animated("Wheel", "Untagged", enemy) };
		rival.Anim = Animated("Body", "Untagged", enemy);
		rival.FinisObj = line;
		rival.isEasy = easy;
		// A rival that is not easy is the boss; in the rival test it grades every shift perfect
		// (8).
		rival.isBoss = !easy;
		enemyHit = Tagged("Collider", "EnemyCar", enemy);
		enemyHit.AddComponent<BoxCollider>();

		foreach (string tag in new[] { "PlayerCarEntry", "EnemyCarEntry", "CamPivot" }) {
			AnimSpeed entry = Animated(tag, tag, root).AddComponent<AnimSpeed>();
			entry.AnimName = "Entry";
			// Entry animations start disabled; the first test expects StartAnim to set the
			// EnemyCarEntry one playing.
			entry.enabled = false;
		}
		// Both engines start muted; the first test expects them unmuted once the cuts end.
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
		// Every camera cut is 0.5 s long; the Animation stub gives a clip that was never added a
		// length of 0. At speeds 0.25, 0.5 and 0.5 the three cuts take 2 + 1 + 1 = 4 s.
		foreach (string clip in new[] { "CutSceneCam1", "CutSceneCam2", "CutSceneCam3", "CamLookAt", "CamToCar" })
			clips.AddClip(clip, 0.5f);
		starter = cam.AddComponent<Starter>();
		starter.countMax = 3;
		// Four countdown labels: indexes 3 down to 1 show in turn a second apart, and index 0 at
		// launch.
		starter.LabelsObjs = Hidden("Count", 4, root);
		starter.UIContents = Hidden("Content", 2, root);
		starter.Tutorial = Hidden("Tutorial", 3, root);
		starter.fillCheck = true;
		starter.UITimer = Make("Timer", root).AddComponent<RaceTimer>();
		starter.UITimer.myTimerLabel = Label("Time", root);
		// The starter and each car share one sprite per racer, so both read and write the same
		// position fill; both start at 0 below.
		starter.PlayerFill = car.PosFill = Sprite("Player Pos", root);
		starter.EnemyFill = rival.PosFill = Sprite("Enemy Pos", root);
		car.PercentageLabel = Label("Percent", root);
		starter.PlayerFill.fillAmount = starter.EnemyFill.fillAmount = 0;

		GameObject hud = starter.UIContents[1];
		// The pedal sits on UIContents[0], which the first test expects hidden after launch;
		// UIContents[1] is the HUD that holds the meters and buttons.
		pedal = starter.UIContents[0].AddComponent<GasPedal>();
		meter = Make("Meter", hud).AddComponent<MeterScript>();
		pedal.myMeter = meter;
		starter.myMeter = meter.gameObject;
		meter.GasFill = Sprite("Gas", hud);
		meter.Needle = Make("Needle", hud).transform;
		meter.GearLabel = Label("Gear", hud);
		meter.FillColors = Bands;
		// One shift banner per grade band, indexed like Bands.
		meter.ShiftUI = Hidden("ShiftUI", 3, hud);
		meter.Launch_Zone = Make("Launch Zone", hud);
		meter.End_Zone = Make("End Zone", hud, false);
		meter.Top_Glow = Sprite("Glow", hud);
		meter.HandbrakeGlow = Make("Handbrake", hud, false);
		meter.ScoreManager = score.gameObject;
		rivalMeter = Make("Enemy Meter", hud).AddComponent<EnemyMeterScript>();
		rival.myMeter = rivalMeter;
		rivalMeter.GasFill = rival.GasFill = Sprite("Enemy Gas", hud);
		// Both gas gauges start at 0.2.
		meter.GasFill.fillAmount = rival.GasFill.fillAmount = 0.2f;

		// One hidden button object serves both the starter and the meter; the first test expects
		// it shown at launch.
		starter.GearButton = meter.GearButton = Make("Gear Button", hud, false);
		starter.GearButton.AddComponent<BoxCollider>();
		shift = starter.GearButton.AddComponent<FF_ShiftGear>();
		shift.myMeter = meter;
		// Taps closer together than 0.4 s give one shift; the limit test taps 0.42 s apart to get
		// past it.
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
		// The finish hides the same UIContents the starter uses; the win test expects the HUD gone
		// after the line.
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

	/// <summary>Runs the cuts and the countdown to the launch; from 5 s the pedal is feathered about fill.</summary>
	void Launch (float fill) {
		// Marks the tutorial as seen, so StartAnim runs into the countdown without pausing for
		// tutorial pages.
		PlayerPrefs.SetString("ShowTut", "Done");
		starter.SendMessage("StartAnim");
		Feather(fill);
	}

	void Feather (float fill) {
		// Each frame from 5 s on, holds the pedal while the gas fill is under the target and lets
		// go once it is at or above it, keeping the fill near the target until the meter launches.
		Until(() => meter.launched, () => {
			if (Time.time > 5)
				UICamera.Press(pedal.gameObject, meter.GasFill.fillAmount < fill);
		});
	}

	/// <summary>Steps frames (a minute at most) until done, calling each before every frame.</summary>
	static void Until (System.Func<bool> done, System.Action each = null) {
		// 3000 frames of 0.02 s make the minute; when the cap is hit the loop just stops and the
		// caller's next assertion fails.
		for (int i = 0; i < 3000 && !done(); i++) {
			each?.Invoke();
			Host.Frame();
		}
	}

	/// <summary>Taps the shift button once the meter shows the band's colour.</summary>
	void Shift (int band) {
		// Colour match is exact; waiting for changingGear to clear keeps the tap from landing
		// during the previous shift.
		Until(() => meter.GasFill.color == Bands[band] && !meter.changingGear);
		Click(shift);
	}

	void Hit (GameObject collider) {
		// Sends the trigger message straight to the finish line with the car's BoxCollider, in
		// place of a physics contact.
		finish.SendMessage("OnTriggerEnter", collider.GetComponent<Collider>());
	}

	void Cross (Component racer, GameObject collider) {
		// 400 is the finish line's z set in LayOut.
		Until(() => racer.transform.position.z >= 400);
		Hit(collider);
	}

	[Fact]
	public void DragStartRunsTheCutsCountsDownAndLaunchesBothCars () {
		PlayerPrefs.SetString("ShowTut", "Done");
		LayOut();
		Animation cam = starter.GetComponent<Animation>();
		starter.SendMessage("StartAnim");
		Assert.True(cam.IsPlaying("CutSceneCam1"));
		Assert.True(GameObject.FindWithTag("EnemyCarEntry").GetComponent<Animation>().IsPlaying("Entry"));
		// Three 0.5 s cuts at speeds 0.25, 0.5 and 0.5: 4 s, then 1.3 s to the first label.
		Host.Seconds(3.9f);
		Assert.True(cam.IsPlaying("CutSceneCam3"));
		// 4.1 s in, the third cut has ended: the race camera idles, the HUD is shown and both
		// engines are unmuted.
		Host.Seconds(0.2f);
		Assert.True(cam.IsPlaying("RaceCamIdle") && starter.UIContents[1].activeSelf);
		Assert.False(starter.EngineAudio.mute || starter.EnemyEngineAudio.mute);
		// 5.4 s: label 3 is up; each second the next label replaces it, and neither car moves
		// before label 0.
		Host.Seconds(1.3f);
		for (int label = 3; label > 0; label--) {
			Assert.True(starter.LabelsObjs[label].activeSelf);
			Assert.False(car.move || rival.move);
			Host.Seconds(1);
		}
		Assert.True(starter.LabelsObjs[0].activeSelf && starter.UITimer.start && meter.launched);
		Assert.True(car.move && rival.move && starter.NosButton.activeSelf && starter.GearButton.activeSelf);
		Assert.False(starter.UIContents[0].activeSelf);
		// 1.2 s after launch the camera hangs under CamPivot and plays CamToCar.
		Host.Seconds(1.2f);
		Assert.Equal(GameObject.FindWithTag("CamPivot").transform, starter.transform.parent);
		Assert.True(cam.IsPlaying("CamToCar"));
	}

	[Fact]
	public void FirstRunTutorialPagesFreezeTimeUntilPassed () {
		LayOut();
		starter.SendMessage("StartAnim");
		// The cuts take 4 s, the countdown starts 1.3 s later; pages follow 4.2 s and 2.2 s after a pass.
		Host.Seconds(5.4f);
		for (int page = 0; page < 3; page++) {
			// Time.time not moving over a second of frames shows time is frozen while a page is
			// up.
			float frozen = Time.time;
			Host.Seconds(1);
			Assert.Equal(frozen, Time.time);
			Assert.True(starter.Tutorial[page].activeSelf && AudioListener.pause);
			// ShowTut is written only after the last page is passed.
			Assert.False(PlayerPrefs.HasKey("ShowTut"));
			starter.SendMessage("PassTut");
			Assert.False(starter.Tutorial[page].activeSelf);
			// 4.3 s covers the 4.2 s wait for the next page after a pass, and the 2.2 s one.
			Host.Seconds(4.3f);
		}
		Assert.Equal("Done", PlayerPrefs.GetString("ShowTut"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(car.move);
	}

	[Fact]
	public void CameraSwingsToTheRivalWhileItLeadsAndBack () {
		// A late launch lets the rival pull ahead; perfect shifts win the lead back early on.
		LayOut();
		// A pedal held near 0.7 launches in the late band.
		Launch(0.7f);
		Animation cam = starter.GetComponent<Animation>();
		Host.Seconds(1.2f);
		Assert.False(cam.IsPlaying("CamOnEnemy"));
		// By the time leadcheck turns on, the rival's fill must be more than 0.02 ahead.
		Until(() => starter.leadcheck);
		Assert.True(rival.PosFill.fillAmount > car.PosFill.fillAmount + 0.02f);
		Assert.True(cam.IsPlaying("CamOnEnemy"));
		Assert.Equal(0.8f, cam["CamOnEnemy"].speed);
		// Green shifts until the lead check clears or fifth gear is reached.
		for (int gear = 2; gear <= 5 && starter.leadcheck; gear++)
			Shift(1);
		Assert.True(car.PosFill.fillAmount < 0.75f);
		// A negative speed from normalizedTime 1 plays the swing back from its end; the stub runs
		// no timeline, so both values are what the game set.
		Assert.Equal(-0.8f, cam["CamOnEnemy"].speed);
		Assert.Equal(1, cam["CamOnEnemy"].normalizedTime);
	}

	[Fact]
	public void PedalRevsTheMeterAndTheButtonShiftsUpToFifth () {
		LayOut();
		PlayerPrefs.SetString("ShowTut", "Done");
		starter.SendMessage("StartAnim");
		// 4.5 s: inside the countdown, so the revving happens on the line.
		Host.Seconds(4.5f);
		UICamera.Press(pedal.gameObject, true);
		Host.Seconds(0.4f);
		Assert.InRange(meter.GasFill.fillAmount, 0.35f, 0.5f);
		// The needle turns clockwise (negative z) by RPMNeedleRotation; eulerAngles reports 0 to
		// 360, so it reads as 360 minus that.
		Assert.Equal(360 - meter.RPMNeedleRotation, meter.Needle.eulerAngles.z, 2);
		Assert.Equal(3, car.Anim.GetComponent<Animation>()["CarStart"].speed);
		// Keeps the fill near 0.55, the perfect band, until launch.
		Feather(0.55f);
		Assert.Equal(car.Perfect_multiplier, car.RMP_Multiplier);
		for (int gear = 2; gear <= 5; gear++) {
			Shift(1);
			Assert.Equal(gear, car.currentgear);
			Assert.Equal(gear.ToString(), meter.GearLabel.text);
		}
		Assert.True(GameObject.FindWithTag("CameraTarget").GetComponent<Animation>().IsPlaying("Shake"));
		Host.Seconds(2);
		// 50 for a perfect launch plus 450 for each of four perfect shifts = 1850.
		Assert.Equal(50 + 4 * 450, score.CopScore);
		// At fifth gear the shift button hides.
		Assert.False(meter.GearButton.activeSelf);
		float fill = car.PosFill.fillAmount * 100;
		// The label shows the position fill in percent, never below the raw value and at most one
		// above it.
		Assert.InRange(int.Parse(car.PercentageLabel.text), fill, fill + 1);
		Assert.True(fill > 40);
	}

	/// <summary>
	/// Rows: a pedal held near 0.52, 0.55 or 0.7 lands in band 0, 1 or 2; the launch scores 25, 50
	/// or 15, and a shift in the same band adds 225, 450 or 115.
	/// </summary>
	[Theory]
	[InlineData(0.52f, 0, 25, 225)]
	[InlineData(0.55f, 1, 50, 450)]
	[InlineData(0.7f, 2, 15, 115)]
	public void LaunchAndShiftAreGradedByTheColourBand (float pedalTo, int band, int launchPoints, int shiftPoints) {
		LayOut();
		Launch(pedalTo);
		float[] multipliers = { car.Early_multiplier, car.Perfect_multiplier, car.late_multiplier };
		Assert.Equal(multipliers[band], car.RMP_Multiplier);
		Assert.True(meter.ShiftUI[band].activeSelf);
		// 1.6 s after launch the launch points are in.
		Host.Seconds(1.6f);
		Assert.Equal(launchPoints, score.CopScore);
		Shift(band);
		Assert.Equal(multipliers[band], car.RMP_Multiplier);
		Host.Seconds(1.9f);
		Assert.Equal(launchPoints + shiftPoints, score.CopScore);
	}

	[Fact]
	public void ShiftButtonStopsAtItsLimitAndIgnoresATapWhileLocked () {
		LayOut();
		shift.MaxGears = 3;
		Launch(0.55f);
		Host.Frame();
		// Two taps in one frame give one shift: the second falls inside the 0.4 s lock.
		Click(shift);
		Click(shift);
		Assert.Equal(2, car.currentgear);
		// Taps 0.42 s apart: the first reaches third, the second is refused at MaxGears 3; unlike
		// at fifth in the pedal test, the button stays shown.
		for (int tap = 0; tap < 2; tap++) {
			Host.Seconds(0.42f);
			Click(shift);
		}
		Assert.Equal(3, car.currentgear);
		Assert.Equal("3", meter.GearLabel.text);
		Assert.True(shift.gameObject.activeSelf);
	}

	/// <summary>
	/// Grades are the rival's multiplier per gear: 8 perfect, 1.5 early, 0.5 late; a boss rival
	/// shows 8 every time.
	/// </summary>
	[Theory]
	[InlineData(false, new[] { 8f, 8f, 8f, 8f })]
	[InlineData(true, new[] { 8f, 0.5f, 8f, 1.5f })]
	public void RivalLaunchesWithThePlayerAndShiftsPastItsMarkByItsGrade (bool easy, float[] grades) {
		LayOut(easy);
		Launch(0.55f);
		// Seed 1 rolls 3, 1, 7, 11: an easy rival's perfect, late, perfect and early shift.
		for (int gear = 1; gear <= 4; gear++) {
			Assert.True(rival.move);
			Assert.Equal(grades[gear - 1], rival.RMP_Multiplier);
			float fill = 0;
			// fill keeps the gauge's last value before the gear changes; it must be above 0.72, so
			// the rival shifts only past that mark.
			Until(() => rival.currentgear != gear, () => fill = rival.GasFill.fillAmount);
			Assert.True(fill > 0.72f && rivalMeter.changingGear);
		}
		// Five more seconds bring it to fifth.
		Host.Seconds(5);
		Assert.Equal(5, rival.currentgear);
	}

	/// <summary>
	/// Rows: a player rating at or above EnemyPR is set to win, and the rival's gears drop by one
	/// from Gears, with MeterUp 27 and multipliers 1.5 and 8; below it they rise by one, with 38,
	/// 1.7 and 8.5. E.g. 120 against 150 gives 11, 15, 19, 23, 27.
	/// </summary>
	[Theory]
	[InlineData(120, 100, true)]
	[InlineData(120, 120, true)]
	[InlineData(120, 150, false)]
	public void RivalRunsOneBelowAPlayerSetToWinAndOneAboveOneSetToLose (int carPR, int enemyPR, bool win) {
		PlayerPrefs.SetInt("CarCarPR", carPR);
		GameManager.EnemyPR = enemyPR;
		LayOut();
		Launch(0.55f);
		Assert.Equal(win, rival.isWin);
		Assert.Equal(System.Array.ConvertAll(Gears, g => win ? g - 1 : g + 1), rival.GearSpeed);
		Assert.Equal(win ? 27 : 38, rival.MeterUp);
		Assert.Equal(win ? 1.5f : 1.7f, rival.Early_multiplier, 4);
		Assert.Equal(win ? 8f : 8.5f, rival.Perfect_multiplier, 4);
	}

	/// <summary>
	/// Rows: the gear bonus is the engine level plus the gear level (1, 3, 2), and the perfect
	/// multiplier gains 0.1 for each level of either. The rival, set to win when no ratings are
	/// saved, takes the upgraded gears minus one, so the bonus is counted once.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 1, 0.1f, 0.2f)]
	[InlineData(2, 1, 3, 0.3f, 0.4f)]
	[InlineData(0, 2, 2, 0.2f, 0.2f)]
	public void EngineAndGearLevelsAreAppliedOnce (int engine, int gears, int bonus, float perfect, float early) {
		PlayerPrefs.SetInt("CarEngineLvl", engine);
		PlayerPrefs.SetInt("CarGearLvl", gears);
		LayOut();
		Assert.Equal(System.Array.ConvertAll(Gears, g => g + bonus), car.GearSpeed);
		Assert.Equal(8 + perfect, car.Perfect_multiplier, 4);
		Assert.Equal(1.5f + early, car.Early_multiplier, 4);
		Assert.Equal(System.Array.ConvertAll(Gears, g => g + bonus - 1), rival.GearSpeed);
	}

	/// <summary>
	/// Level 0 boosts by 2 and level 2 by 3, the Nos_Multiplier entries at those indexes.
	/// </summary>
	[Theory]
	[InlineData(0, 2f)]
	[InlineData(2, 3f)]
	public void NitroFiresOnceWhileMovingThenTheButtonHides (int level, float boost) {
		PlayerPrefs.SetInt("CarNitroLvl", level);
		LayOut();
		Launch(0.55f);
		Host.Seconds(1.2f);
		float meterSpeed = meter.MeterSpeed;
		// A second tap does nothing: the clip is played only once.
		Click(nos);
		Click(nos);
		Assert.True(nos.NosEffect.activeSelf && car.NosStarted);
		Assert.True(nos.GetComponent<Animation>().IsPlaying("NosClick"));
		Assert.Equal(new[] { nos.NosAudio }, nos.GetComponent<AudioSource>().played);
		Host.Frame();
		Assert.Equal(boost, car.NosValue);
		Assert.True(car.NosEffect[0].activeSelf);
		// One frame of nitro raises the meter speed by 1%.
		Assert.Equal(meterSpeed * 1.01f, meter.MeterSpeed, 3);
		// After 6 s the nitro is over: both effects and the button are hidden and NosValue is back
		// to 1.
		Host.Seconds(6);
		Assert.False(nos.gameObject.activeSelf || nos.NosEffect.activeSelf || car.NosEffect[0].activeSelf);
		Assert.Equal(1, car.NosValue);
	}

	[Fact]
	public void PlayerFirstOverTheLineWinsShowsTheEarningsAndSavesThem () {
		// Total = bonus 1000 + cop score 1850 from a perfect launch and four perfect shifts =
		// 2850.
		GameManager.myBonus = 1000;
		Application.platform = RuntimePlatform.Android;
		LayOut();
		Launch(0.55f);
		for (int gear = 2; gear <= 5; gear++)
			Shift(1);
		Cross(car, playerHit);
		Assert.True(car.isHandbrake && meter.RaceEnded && rivalMeter.RaceEnded);
		Assert.False(starter.UIContents[1].activeSelf);
		Assert.Equal("SUCCESS", finish.FinishTitle.text);
		Assert.Equal("1850", finish.CopsLabel.text);
		Assert.Equal("2850", finish.TotalLabel.text);
		Assert.True(finish.FinishMenu.activeSelf && finish.FinishCam.activeSelf);
		// The rival crossing second leaves the result as it was.
		Cross(rival, enemyHit);
		Assert.True(rival.isHandbrake);
		Assert.Equal("SUCCESS", finish.FinishTitle.text);
		Host.Seconds(1.5f);
		Assert.True(finish.Totalbase.activeSelf && PlayerPrefs.HasKey("AdCount"));
		Assert.Equal(finish.WinClip, finish.GetComponent<AudioSource>().played[^1]);
		Assert.True(GameObject.FindWithTag("EngineAudio").GetComponent<AudioSource>().mute);
		// Saving stores the total as Money and swaps the finish menu for the reward screen.
		finish.SendMessage("SaveScore");
		Assert.Equal(2850, PlayerPrefs.GetInt("Money"));
		Assert.True(finish.RewardScreen.activeSelf);
		Assert.False(finish.FinishMenu.activeSelf);
	}

	/// <summary>
	/// Whichever collider reaches the finish first decides. A loss gives no bonus, so the total is
	/// just the 300 cop points, and DriftScore shows as mods.
	/// </summary>
	[Theory]
	[InlineData(false, "SUCCESS", 1000)]
	[InlineData(true, "FAILED", 0)]
	public void FirstCarThroughDecides (bool rivalFirst, string title, int bonus) {
		GameManager.myBonus = 1000;
		LayOut();
		score.SendMessage("AddCops", 300);
		score.DriftScore = 200;
		Hit(rivalFirst ? enemyHit : playerHit);
		Hit(rivalFirst ? playerHit : enemyHit);
		Assert.Equal(title, finish.FinishTitle.text);
		Assert.Equal(bonus.ToString(), finish.BonusLabel.text);
		Assert.Equal((bonus + 300).ToString(), finish.TotalLabel.text);
		Assert.Equal("200", finish.ModsLabel.text);
		Host.Seconds(1.6f);
		Assert.Equal(rivalFirst ? finish.LoseClip : finish.WinClip, finish.GetComponent<AudioSource>().played[^1]);
		finish.SendMessage("SaveScore");
		Assert.Equal(bonus + 300, PlayerPrefs.GetInt("Money"));
		Assert.Equal(200, PlayerPrefs.GetInt("ModPoints"));
		Assert.Equal(!rivalFirst, finish.RewardScreen.activeSelf);
		// The scene load lands at the end of the next frame: a loss loads Loading, while after a
		// win the active scene name stays empty.
		Host.Frame();
		Assert.Equal(rivalFirst ? "Loading" : "", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// GoldAmount 5 is added to the saved 10 only when the gold race has not been played before.
	/// </summary>
	[Theory]
	[InlineData(false, 5)]
	[InlineData(true, 0)]
	public void GoldIsWonOnlyWhenTheGoldRaceIsNotAReplay (bool replay, int gold) {
		GameManager.isGold = true;
		GameManager.AlreadyPlayed = replay;
		PlayerPrefs.SetInt("Gold", 10);
		LayOut();
		Hit(playerHit);
		finish.SendMessage("SaveScore");
		Assert.Equal(10 + gold, PlayerPrefs.GetInt("Gold"));
		Assert.Equal(replay ? "" : "5", finish.GoldLabel.text);
	}

	/// <summary>
	/// Rows: a Mission won at the saved index 2 moves the save to 3 and marks M as Win; a TimeTrial
	/// at index 5, past save 4, stores 5; a replay of mission 1 or an untyped race leaves the save
	/// as it was.
	/// </summary>
	[Theory]
	[InlineData("Mission", 2, 2, 3)]
	[InlineData("TimeTrial", 4, 5, 5)]
	[InlineData("Mission", 3, 1, 3)]
	[InlineData("", 2, 2, 2)]
	public void MissionMovesOnOnlyPastTheSavedOne (string type, int saved, int index, int next) {
		GameManager.GameType = type;
		GameManager.MissionIndex = index;
		GameManager.MissionName = "M";
		PlayerPrefs.SetInt("CurrentMission", saved);
		LayOut();
		Hit(playerHit);
		finish.SendMessage("SaveScore");
		Assert.Equal(next, PlayerPrefs.GetInt("CurrentMission"));
		Assert.Equal(next > saved ? "Win" : "", PlayerPrefs.GetString("M"));
	}

	/// <summary>
	/// The expected v counts rows from the top: sheet frame 5 is in row 1, so v = 1 − 2/4 = 0.5 on
	/// a 4×4 sheet and 1 − 2/2 = 0 on a 4×2 one; u = column 1 / 4 = 0.25.
	/// </summary>
	[Theory]
	[InlineData(4, 4, 0.25f, 0.5f)]
	[InlineData(4, 2, 0.25f, 0f)]
	public void UVAnimationShowsTheSheetFrameOfTheTime (int columns, int rows, float u, float v) {
		UVAnimation sheet = Make("Smoke", null, false).AddComponent<UVAnimation>();
		sheet.uvTileX = columns;
		sheet.uvTileY = rows;
		sheet.fps = 25;
		sheet.mat = new Material();
		sheet.gameObject.SetActive(true);
		// Frame 12 draws at 0.22 s: sheet frame 5, column 1, row 1; one sheet later, the same.
		for (int lap = 0; lap < 2; lap++) {
			// 2·columns·rows frames of 0.02 s at 25 fps advance exactly columns·rows sheet frames,
			// one full sheet.
			Host.Frames(lap == 0 ? 12 : 2 * columns * rows);
			Assert.Equal(new Vector2(u, v), sheet.mat.GetTextureOffset("_MainTex"));
			Assert.Equal(new Vector2(1f / columns, 1f / rows), sheet.mat.GetTextureScale("_MainTex"));
		}
	}
}
