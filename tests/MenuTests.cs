using System;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using Random = UnityEngine.Random;

public class MenuTests : GameTest {

	/// <summary>
	/// One BackButton per test instance; Part hands this same object to every BackButton field it
	/// fills, so asserting on back.state sees whatever the clicked component changed.
	/// </summary>
	readonly BackButton back;

	public MenuTests () {
		// Made before any test builds menus, so every Wire call can link to it.
		back = Make("Back Button").AddComponent<BackButton>();
		// Each scene loaded during the test is passed by name to Scenes.LayOut; the handler is
		// added once for each test instance xUnit creates.
		SceneManager.sceneLoaded += (scene, mode) => Scenes.LayOut(scene.name);
	}

	/// <summary>
	/// Closes GameObject.AddComponent&lt;T&gt; over a Type known only at run time, for field types
	/// found by reflection and for button types named in test rows.
	/// </summary>
	static Component Add (GameObject go, Type type) {
		return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
	}

	/// <summary>
	/// Reads a public instance field by name, used where the row or the object's type picks the
	/// field at run time.
	/// </summary>
	static object Get (object c, string field) {
		return c.GetType().GetField(field).GetValue(c);
	}

	/// <summary>
	/// Snapshot of activeSelf in argument order, so asserts compare it with a bool array written in
	/// the same order.
	/// </summary>
	static bool[] On (params GameObject[] objects) {
		return objects.Select(o => o.activeSelf).ToArray();
	}

	/// <summary>
	/// PlayerPrefs.GetInt gives 0 for an unset key, which several asserts rely on, such as no
	/// ModPoints or Token paid.
	/// </summary>
	static int Pref (string key) {
		return PlayerPrefs.GetInt(key);
	}

	/// <summary>What the inspector holds in an unset field: a new inactive object (with the component
	/// asked), the back button, a button effect, a menu with its clip; three of an array.</summary>
	object Part (Type t, string name, GameObject root) {
		// Checked before the Component case, or a BackButton field would get a fresh button
		// instead of the shared one the tests assert on.
		if (t == typeof(BackButton))
			return back;
		// Matched by field name before any type check, so a ButtonEffect field of any type gets
		// the base class's Effect object.
		if (name == "ButtonEffect")
			return Effect(root);
		// A MyMenu gets an Animation and an AnimSpeed set to the "MenuIn" clip; the menu button
		// test checks that clip's speed turns to -1 when the menu leaves.
		if (name == "MyMenu") {
			GameObject menu = Make(name, root, false);
			menu.AddComponent<Animation>();
			menu.AddComponent<AnimSpeed>().AnimName = "MenuIn";
			return menu;
		}
		if (t == typeof(GameObject))
			return Make(name, root, false);
		// Covers any other component type: a new inactive object named after the field, carrying
		// that component.
		if (t.IsSubclassOf(typeof(Component)))
			return Add(Make(name, root, false), t);
		// Cards and RareCards are plain objects, so they are created and wired recursively with
		// the same root rather than the transform root Wire would look up.
		if (t == typeof(Cards) || t == typeof(RareCards))
			return Wire(Activator.CreateInstance(t), root);
		// Arrays of primitives or strings, and any other type not matched above, stay null for the
		// test to fill; value-typed fields never reach here because Wire skips non-null values.
		if (!t.IsArray || t.GetElementType().IsPrimitive || t == typeof(string[]))
			return null;
		// Three elements, named from the field, e.g. a Cars field gives Cars0, Cars1 and Cars2;
		// tests that pick index 1 (CarIndex, SupplyToShow, myDropIndex) rely on this count.
		Array a = Array.CreateInstance(t.GetElementType(), 3);
		for (int i = 0; i < 3; i++)
			a.SetValue(Part(t.GetElementType(), name + i, root), i);
		return a;
	}

	/// <summary>
	/// Only null public instance fields are filled, so anything a test assigns before Wire
	/// survives; it returns c so calls can chain, as Wire(...).gameObject.
	/// </summary>
	T Wire<T> (T c, GameObject root = null) {
		root = root ?? (c as Component).transform.root.gameObject;
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.GetValue(c) == null)
				f.SetValue(c, Part(f.FieldType, f.Name, root));
		return c;
	}

	/// <summary>
	/// Builds a msgToParent named after the message under parent, aimed at target; tests click it
	/// in place of a UI button carrying that message.
	/// </summary>
	static msgToParent Button (GameObject parent, GameObject target, string msg) {
		msgToParent button = Make(msg, parent).AddComponent<msgToParent>();
		button.Parent = target;
		button.msg = msg;
		return button;
	}

	/// <summary>
	/// Built inactive and activated only after wiring, so MenuManager starts with every field set
	/// and with whatever prefs and statics the test set beforehand.
	/// </summary>
	MenuManager Garage () {
		MenuManager menus = Wire(Make("Garage", null, false).AddComponent<MenuManager>());
		menus.gameObject.SetActive(true);
		return menus;
	}

	[Fact]
	public void FirstRunShowsTheWelcomeScreenThenTheGarage () {
		MenuManager menus = Garage();
		Assert.Equal(new[] { false, false, true }, On(menus.MainMenu, menus.StoryMenu, menus.WelcomeScreen));
		Assert.Equal((3, false), (Pref("BRZBluePrints"), back.Clickable));

		ClickThrough(Button(menus.WelcomeScreen, menus.gameObject, "ShowGarage"));
		Assert.Equal(new[] { false, true }, On(menus.WelcomeScreen, menus.GarageMenu));
		Assert.Equal((myState.atGarage, false), (back.state, back.Clickable));
	}

	[Theory]
	[InlineData(true, myState.atStory)]
	[InlineData(false, myState.atMain)]
	public void LaterRunsShowTheStoryMenuAfterAStoryRaceElseTheMain (bool fromStory, myState state) {
		// Must be saved before Garage() activates the manager, which reads it at start; FromStory
		// then picks the story menu (atStory, car select clickable) or the main menu (atMain).
		PlayerPrefs.SetString("FirstRun", "Done");
		GameManager.FromStory = fromStory;
		MenuManager menus = Garage();
		Assert.Equal(new[] { !fromStory, fromStory, false }, On(menus.MainMenu, menus.StoryMenu, menus.WelcomeScreen));
		Assert.Equal((state, fromStory), (back.state, menus.carSelect.isClickable));
	}

	[Fact]
	public void WelcomeRaceSetsTheRaceAndLoadsDayTrack () {
		// Set to 2 so the final 0 in the joined string proves the welcome race resets the player
		// index.
		CarActivator.PlayerIndex = 2;
		SceneManager.LoadScene("Splash");
		// The splash scene must run past 6 seconds before the welcome race button can be found.
		Host.Seconds(6.1f);
		UICamera.Click(GameObject.Find("Welcome Race Button"));
		Assert.Equal("Welcome FOR PAUL PAYBACK 3500 True BRZ Subaru BRZ 0", string.Join(" ", GameManager.GameType, GameManager.RaceTitle,
			GameManager.RaceDetail, GameManager.myBonus, GameManager.RewardBluePrint, GameManager.BPCarName, GameManager.BPDisplayName, CarActivator.PlayerIndex));
		// The race first switches to the Loading scene after 0.1 s, and DayTrack follows one frame
		// later.
		Host.Seconds(0.1f);
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);
		Host.Frame();
		Assert.Equal("DayTrack", SceneManager.GetActiveScene().name);
	}

	[Theory]
	[InlineData("ShowGarage MyMenu NextMenu atGarageFromStory CamFOV_Garage")]
	[InlineData("ShowStoryMenu MyMenu NextMenu atStory CamFOV_Garage")]
	[InlineData("ShowSettings MyMenu NextMenu atSettings CamFOV_Garage")]
	[InlineData("ShowBlackMarketMain MyMenu NextMenu atBlackMarketMain CamFOV_Garage")]
	[InlineData("ShowSupplyDrop MyMenu NextMenu atBlackMarketSub CamFOV_Garage")]
	[InlineData("ShowCustomization CustomizationMain CustomizationSub atCustomizationSub CamToMods")]
	[InlineData("ShowColors CustomizationMain ColorsMain atColorType CamToPaint")]
	[InlineData("ShowColorPalette ColorButtons ColorPalette atRimPaint CamToRimPaint")]
	[InlineData("ShowUpgrades CustomizationMain UpgradesMain atUpgrades CamToUpgrades")]
	[InlineData("ShowRimMods ModsMenu RimModsMain atRimMods CamToRimMods")]
	[InlineData("ShowHoodMods ModsMenu HoodModsMain atHoodMods CamToHoodMods")]
	[InlineData("ShowHeadlightMods ModsMenu HeadlightModsMain atHeadlightMods CamToHeadlightMods")]
	[InlineData("ShowScoopMods ModsMenu ScoopModsMain atScoopMods CamToScoopMods")]
	[InlineData("ShowSpoilerMods ModsMenu SpoilerModsMain atSpoilerMods CamToSpoilerMods")]
	[InlineData("ShowRSpoilerMods ModsMenu RSpoilerModsMain atRSpoilerMods CamToRSpoilerMods")]
	[InlineData("ShowBodyKitMods ModsMenu BodyKitModsMain atBodyKitMods CamToBodyKitMods")]
	[InlineData("ShowTuning TilesMain myPopUp atUpgradesSub -")]
	[InlineData("ShowRewardedPopUp - RewardedMenu atFlip -")]
	public void AMenuButtonShowsItsMenuAfterTheEffect (string row) {
		// A "-" column becomes an empty string: an empty r[1] means there is no menu to leave and
		// an empty r[4] means no camera clip, e.g. the ShowTuning row has clip "".
		string[] r = row.Replace("-", "").Split(' ');
		// r[0] names the button component, looked up in the same assembly as BackButton.
		Type type = typeof(BackButton).Assembly.GetType(r[0]);
		string from = r[1], clip = r[4];
		Animation cam = MainCamera();
		GameObject root = Make("Garage", null, false);
		Component button = Wire(Add(Make("Button", root), type));
		// Every public bool field on the button is set true, so the click is tried with each of
		// its flags on.
		foreach (FieldInfo f in type.GetFields())
			if (f.FieldType == typeof(bool))
				f.SetValue(button, true);
		// Selects the second car, so the assert below expects Cars[1] and CarModsMenu[1] shown and
		// the index-0 pair hidden.
		if (button is ShowCustomization custom)
			custom.carManager.CarIndex = 1;
		// With no menu to leave, a fresh active "None" object stands in, and the assert then
		// expects it still active.
		GameObject old = from == "" ? Make("None") : (GameObject)Get(button, from), next = (GameObject)Get(button, r[2]);
		old.SetActive(true);
		root.SetActive(true);
		// Preset to atFlip, which no row expects, so the state check proves the click set it.
		back.state = myState.atFlip;
		// The clip is put halfway and reversed, so for CamTo clips the assert of time 0 and speed
		// 1 shows the button rewound it and plays it forward.
		cam[clip].normalizedTime = 0.5f;
		cam[clip].speed = -1f;

		Click(button);
		// The next menu is still hidden right after the click and shows only 0.1 s later, after
		// the button effect.
		Assert.False(next.activeSelf);
		Host.Seconds(0.1f);
		Assert.True(next.activeSelf);
		Assert.True(from == "MyMenu" ? old.GetComponent<Animation>()["MenuIn"].speed == -1f : old.activeSelf == (from == ""));
		Assert.Equal(r[3], back.state.ToString());
		Assert.True(clip == "" || cam.IsPlaying(clip));
		if (clip.StartsWith("CamTo"))
			Assert.Equal((0f, 1f), (cam[clip].normalizedTime, cam[clip].speed));
		if (button is ShowCustomization shown)
			Assert.Equal(new[] { false, true, false, true }, On(shown.Cars[0], shown.Cars[1], shown.CarModsMenu[0], shown.CarModsMenu[1]));
		// With Maxed shown, a second tuning click leaves the popup hidden and back.state at
		// atFlip.
		if (button is ShowTuning maxed) {
			maxed.Maxed.SetActive(true);
			next.SetActive(false);
			back.state = myState.atFlip;
			ClickThrough(button);
			Assert.Equal((false, myState.atFlip), (next.activeSelf, back.state));
		}
	}

	/// <summary>Back from a screen: the opened one hides, the one before shows, its camera move
	/// plays backward (the first row: from the garage to the story menu, as FromStory says).</summary>
	[Theory]
	[InlineData("atCustomizationMain CustomizationMain CarsMain atGarageFromStory CamToCar")]
	[InlineData("atStory StoryMenu MainMenu atMain")]
	[InlineData("atCarSelection SelectionMain StoryMenu atStory")]
	[InlineData("atHoodMods HoodModsMenu CarModsMenu atCustomizationSub CamToHoodMods")]
	[InlineData("atCustomizationSub CustomizationSub CustomizationMain atCustomizationMain CamToMods")]
	[InlineData("atUpgradesSub UpgradePopUps UpgradeTiles atUpgrades")]
	[InlineData("atFlip ShowDropDetails SupplyDrops atBlackMarketSub")]
	public void BackReturnsFromAScreenToTheOneBefore (string row) {
		// Columns: state before, field of the opened screen, field of the screen before it,
		// expected state, and an optional camera clip expected to play backward.
		string[] r = row.Split(' ');
		Animation cam = MainCamera();
		// FromStory true is why leaving atCustomizationMain lands on atGarageFromStory.
		Wire(back).FromStory = true;
		Wire(back.blackMarketManager);
		// Index 1 on both, so Screen's pick of element 1 from an array matches the car and supply
		// drop the back button acts on.
		back.carManager.CarIndex = back.blackMarketManager.SupplyToShow = 1;
		back.carManager.Cars = new[] { Make("BRZ", null, false), Make("GTR", null, false) };
		// Only the GTR carries customization data, giving Screen a HoodModsMenu field; the
		// component is disabled so its Unity callbacks do not run.
		CarCustomizationData gtr = back.carManager.Cars[1].AddComponent<CarCustomizationData>();
		gtr.HoodModsMenu = Make("Hood Mods", back.gameObject);
		gtr.enabled = false;
		// Turned on first, so the last assert can see it hidden when leaving atCustomizationSub.
		back.CarModsMenu[1].SetActive(true);
		GameObject opened = Screen(r[1]), before = Screen(r[2]);
		opened.SetActive(true);
		back.state = Enum.Parse<myState>(r[0]);
		Click(back);
		Assert.Equal((false, true, r[3]), (opened.activeSelf, before.activeSelf, back.state.ToString()));
		// Rows with four columns skip the camera check through the short-circuit.
		Assert.True(r.Length < 5 || cam.IsPlaying(r[4]) && cam[r[4]].speed == -1f);
		// Car select is clickable only when back lands on atStory.
		Assert.Equal(r[3] == "atStory", back.carSelect.isClickable);
		// Leaving a parts list shows the car anew, so it drops a preview; leaving the mods hides the car's mods menu.
		Assert.Equal((r[0] != "atCustomizationSub", r[0].EndsWith("Mods")), (back.CarModsMenu[1].activeSelf, back.carManager.Cars[1].activeSelf));
	}

	/// <summary>
	/// The field is looked up on back, then the black market manager, then the GTR's customization
	/// data, and the first non-null value is used.
	/// </summary>
	GameObject Screen (string name) {
		object o = new object[] { back, back.blackMarketManager, back.carManager.Cars[1].GetComponent<CarCustomizationData>() }
			.Select(c => c.GetType().GetField(name)?.GetValue(c)).First(v => v != null);
		// A GameObject is returned as is, an array gives element 1 (e.g. SupplyDrops gives
		// SupplyDrops[1]), and any other value is taken as a component and gives its object.
		return o as GameObject ?? (o as GameObject[])?[1] ?? ((Component)o).gameObject;
	}

	[Fact]
	public void CloseButtonsCloseOrQuit () {
		CloseButton close = Make("Close").AddComponent<CloseButton>(), quit = Make("Quit").AddComponent<CloseButton>();
		close.myMain = quit.myMain = Make("Popup");
		quit.isQuit = true;
		Click(quit);
		// The quit button leaves its popup open and only asks Host to quit; the plain one then
		// hides the popup.
		Assert.Equal((true, true), (close.myMain.activeSelf, Host.QuitRequested));
		Click(close);
		Assert.False(close.myMain.activeSelf);
	}

	[Fact]
	public void APaletteTabShowsItsPalette () {
		ShowPalette tab = Wire(Make("Rim Tab").AddComponent<ShowPalette>());
		tab.myTitle = "RIM";
		tab.SelectedColor = new Color(1f, 0f, 0f);
		tab.otherPalette.SetActive(true);
		tab.ApplyButton.SetActive(true);
		tab.myButton.gameObject.AddComponent<UIButton>();
		// OtherButton starts with the selected color as its default, so the assert shows the click
		// gives it OtherColor while myButton takes the selected color for both color and pressed.
		tab.OtherButton.gameObject.AddComponent<UIButton>().defaultColor = tab.SelectedColor;
		Click(tab);
		Assert.Equal(new[] { true, false, false }, On(tab.myPalette, tab.otherPalette, tab.ApplyButton));
		Assert.Equal(("RIM", tab.SelectedColor, tab.SelectedColor, tab.OtherColor, tab.OtherColor), (tab.Title.text,
			tab.myButton.color, tab.myButton.GetComponent<UIButton>().pressed, tab.OtherButton.color, tab.OtherButton.GetComponent<UIButton>().defaultColor));
	}

	/// <summary>
	/// An inactive popup with an OK child carrying PopupOkay and a CloseButton that closes the
	/// popup; ok comes back through the out parameter.
	/// </summary>
	static GameObject Popup (GameObject root, out GameObject ok) {
		GameObject popup = Make("Popup", root, false);
		ok = Make("OK", popup);
		ok.AddComponent<PopupOkay>();
		ok.AddComponent<CloseButton>().myMain = popup;
		return popup;
	}

	/// <summary>
	/// Every car gets 10 total blueprints and found of them, so found 10 makes every car complete
	/// and found 9 leaves one blueprint each.
	/// </summary>
	BlackMarketManager Market (int found) {
		// A wired CreditManager must exist before the market, whose creditManager field tests read
		// labels from.
		Wire(Make("CreditManager").AddComponent<CreditManager>());
		GameObject root = Make("Black Market", null, false);
		BlackMarketManager market = root.AddComponent<BlackMarketManager>();
		// Both fields share one array, so display names equal car names such as GTR in the
		// asserts.
		market.CarNames = market.CarDisplayName = new[] { "BRZ", "GTR", "M3", "RX7", "S15", "EVO", "R34", "NSX", "Supra" };
		foreach (string car in market.CarNames) {
			PlayerPrefs.SetInt(car + "TotalBluePrints", 10);
			PlayerPrefs.SetInt(car + "BluePrints", found);
		}
		// The popups and their OK buttons are set before Wire(market), so Wire keeps them instead
		// of filling bare objects.
		market.PurchasePopUp = Popup(root, out market.PurchaseDone);
		market.ErrorPopUp = Popup(root, out market.ErrorContinue);
		Wire(market);
		// Cards 0-2 are common and 3-5 rare; myIndex i % 3 gives 0, 1, 2 in each group, matching
		// the three card setups.
		for (int i = 0; i < 6; i++) {
			FlipCard card = (i < 3 ? market.FlipCards[i] : market.RareFlipCards[i - 3]).AddComponent<FlipCard>();
			card.blackMarketManager = market;
			card.myIndex = i % 3;
			card.isRare = i > 2;
			Wire(card);
		}
		return market;
	}

	BlackMarketManager Bought (string crate, int found) {
		BlackMarketManager market = Market(found);
		market.gameObject.SetActive(true);
		// The crate name is sent as a message, the same route a PurchaseCommon or PurchaseRare
		// button takes.
		market.SendMessage(crate);
		return market;
	}

	[Fact]
	public void ARareCratePaysOnAFlippedCardAndLocksTheRest () {
		PlayerPrefs.SetInt("Gold", 25);
		// Each car has 9 of 10 blueprints, so only one can be given.
		BlackMarketManager market = Market(9);
		// Preset to a wrong amount so the assert proves the flip rewrites it.
		market.BPAmount_Label[0].text = "x 2";
		ShowSupplyDrop crate = Make("Rare Crate").AddComponent<ShowSupplyDrop>();
		crate.NextMenu = market.gameObject;
		crate.blackMarketManager = market;
		// Drop index 1 shows only SupplyDrops[1].
		crate.myDropIndex = 1;
		ClickThrough(Wire(crate));
		Assert.Equal(new[] { false, true, false }, On(market.SupplyDrops));

		Click(Button(market.SupplyDrops[1], market.gameObject, "PurchaseRare"));
		// Gold 25 falls to 5, so a rare crate costs 20; the label follows and the state becomes
		// atFlip.
		Assert.Equal((5, "5", false, myState.atFlip),
			(Pref("Gold"), market.creditManager.GetComponent<CreditManager>().GoldLabel.text, market.SupplyDrops[1].activeSelf, back.state));
		Click(market.PurchaseDone.transform);
		Assert.Equal(new[] { false, true }, On(market.PurchasePopUp, market.ShowDropDetails[1]));

		ClickThrough(market.RareFlipCards[0].transform);
		Assert.Equal(new[] { false, true }, On(market.RareFlipCards[0], market.RareSupply[0]));
		// The one blueprint left is given, and the label says so, not what the last crate gave.
		Assert.Equal(("BLUE PRINTS", "GTR", "x 1", 10),
			(market.RareCardSetup[0].Title.text, market.RareCardSetup[0].Details.text, market.BPAmount_Label[0].text, Pref("GTRBluePrints")));
		// After one rare card is flipped, a second click leaves the card face down and its reward
		// hidden.
		ClickThrough(market.RareFlipCards[1].transform);
		Assert.Equal(new[] { true, false }, On(market.RareFlipCards[1], market.RareSupply[1]));
	}

	[Theory]
	[InlineData("PurchaseCommon", "Money", 10500, 0, true)]
	[InlineData("PurchaseCommon", "Money", 10499, 0, false)]
	[InlineData("PurchaseRare", "Gold", 19, 1, false)]
	public void ACrateIsBoughtOnlyWhenAffordable (string crate, string coin, int have, int drop, bool bought) {
		PlayerPrefs.SetInt(coin, have);
		BlackMarketManager market = Bought(crate, 0);
		// A common crate takes all of 10500 Money and fails at 10499; a rare crate fails at 19
		// Gold. On failure the coin is untouched and the error popup's OK returns to the crate's
		// supply drop.
		Assert.Equal(bought ? 0 : have, Pref(coin));
		Assert.Equal(new[] { bought, bought, !bought }, On(market.PurchasePopUp, market.FlipCards[2], market.ErrorPopUp));
		if (!bought)
			Assert.Same(market.SupplyDrops[drop], market.ErrorContinue.GetComponent<PopupOkay>().BackMenu);
	}

	[Theory]
	[InlineData(false, 1, 0, "ModPoints", 1000)]
	[InlineData(false, 9, 1, "NSXBluePrints", 10)]
	[InlineData(false, 2, 2, "Token", 3)]
	[InlineData(true, 14, 0, "ModPoints", 8000)]
	[InlineData(true, 1, 1, "GTRBluePrints", 10)]
	[InlineData(true, 4, 2, "Token", 3)]
	public void EachCardRewardPays (bool rare, int seed, int face, string key, int value) {
		PlayerPrefs.SetInt(rare ? "Gold" : "Money", 20000);
		BlackMarketManager market = Bought(rare ? "PurchaseRare" : "PurchaseCommon", 9);
		GameObject[] cards = rare ? market.RareFlipCards : market.FlipCards;
		object setup = rare ? market.RareCardSetup[1] : market.CardSetup[1];
		// The seed decides the face: common seeds 1, 9 and 2 give 1000 mod points, NSX blueprints
		// (9 to 10) and 3 tokens; rare seeds 14, 1 and 4 give 8000 mod points, GTR blueprints and
		// 3 tokens.
		Random.InitState(seed);
		ClickThrough(cards[1].transform);
		Assert.Equal(value, Pref(key));
		Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == face), On((GameObject[])Get(setup, "myCards")));
		Assert.Equal(new[] { "MOD POINTS", "BLUE PRINTS", "TUNE TOKEN" }[face], ((UILabel)Get(setup, "Title")).text);
		// Flipping one card makes the others in its row unflippable.
		Assert.False(cards[0].GetComponent<FlipCard>().isFlipable);
	}

	[Fact]
	public void ACompleteCarOrFullTokensRollsAgain () {
		PlayerPrefs.SetInt("Money", 10500);
		PlayerPrefs.SetInt("Token", 12);
		// Every car has all 10 blueprints and Token is 12, so the first three log entries fixed by
		// seed 2 end with a blueprint pick; the asserts show the flip still settles on 1000 mod
		// points, leaving tokens and blueprints unchanged.
		BlackMarketManager market = Bought("PurchaseCommon", 10);
		Random.InitState(2);
		ClickThrough(market.FlipCards[0].transform);
		Assert.Equal(new[] { "Log: 15", "Log: 8", "Log: BLUE PRINTS" }, Host.Log.Take(3));
		Assert.Equal((1000, 12, 10), (Pref("ModPoints"), Pref("Token"), Pref("NSXBluePrints")));
	}

	static GameObject[] Chapters (GameObject story) {
		// Twelve inactive chapter objects; Shown gives the indices of those that got activated.
		return Enumerable.Range(0, 12).Select(i => Make("Chapter" + i, story, false)).ToArray();
	}

	static int[] Shown (GameObject[] chapters) {
		return Enumerable.Range(0, 12).Where(i => chapters[i].activeSelf).ToArray();
	}

	[Fact]
	public void StoryShowsChapterCarAndRaceThenLoadsTheLevel () {
		// Mission 7 falls in chapter 1 by the six-per-chapter rule (7 / 6 = 1).
		PlayerPrefs.SetInt("CurrentMission", 7);
		Animation cam = MainCamera();
		GameObject root = Make("Garage", null, false), story = Make("Story", root);
		GetChapterDetails chapters = story.AddComponent<GetChapterDetails>();
		chapters.Chapters = Chapters(story);
		SelectCar select = Make("Select Car", story).AddComponent<SelectCar>();
		select.isClickable = true;
		select.CarName = select.DisplayName = new[] { "BRZ", "GTR" };
		select.StoryMain = story;
		select.NameLabel = chapters.CarNameLabel = Label("Car Name", story);
		select.SelectIcon = chapters.SelectCarIcon = Make("Select Icon", story, false);
		MissionManager missions = Wire(story.AddComponent<MissionManager>());
		Wire(chapters);
		Wire(select);
		CarLocked[] cards = new CarLocked[2];
		for (int i = 0; i < 2; i++) {
			CarLocked card = cards[i] = Make("Card" + i, select.SelectionMain).AddComponent<CarLocked>();
			card.CarName = select.CarName[i];
			card.CarIndex = i;
			// Performance ratings 300 and 400, which the PR label shows after each car is chosen.
			card.CarPR = 300 + 100 * i;
			card.isSelection = true;
			card.GarageMain = select.SelectionMain;
			card.StoryMain = story;
			card.SelectButton = select;
			// Each car's name key is saved as "Unlocked" so its card can be selected.
			PlayerPrefs.SetString(card.CarName, "Unlocked");
			Wire(card);
		}
		SelectRide ride = Make("Select Ride", root, false).AddComponent<SelectRide>();
		ride.topDetails = select;
		Wire(ride).carManager.CarNames = select.CarName;
		GetDetails details = Wire(Make("Race Details", root, false).AddComponent<GetDetails>());
		SendLevelName level = Make("Level Button", details.gameObject).AddComponent<SendLevelName>();
		level.LevelName = "NightTrack";
		root.SetActive(true);

		Assert.Equal(new[] { 1 }, Shown(chapters.Chapters));
		Assert.Equal((true, "TAP TO SELECT CAR"), (chapters.SelectCarIcon.activeSelf, select.NameLabel.text));
		Assert.DoesNotContain(false, On(missions.MissionInUse));
		Click(select);
		Assert.Equal(new[] { true, false, false }, On(select.SelectionMain, story, chapters.SelectCarIcon));
		Assert.Equal((myState.atCarSelection, true), (back.state, cam.IsPlaying("CamFOV_Garage")));
		// Picking the GTR card returns to the story with SelectedIndex 1, the name GTR, PR 400 and
		// state atStory.
		ClickThrough(cards[1]);
		Assert.Equal(new[] { false, true }, On(select.SelectionMain, story));
		Assert.Equal((1, "GTR", "400", myState.atStory), (Pref("SelectedIndex"), select.NameLabel.text, select.PRLabel.text, back.state));

		ride.gameObject.SetActive(true);
		// The ride button shows "Select Car" only after 0.1 s; clicking it selects index 0, the
		// BRZ with PR 300.
		Host.Seconds(0.1f);
		Assert.Equal(("Select Car", false), (ride.SelectedLabel.text, ride.SelectionSprite.activeSelf));
		Click(ride);
		Assert.Equal(("Selected", true, 0, "BRZ", "300"), (ride.SelectedLabel.text, ride.SelectionSprite.activeSelf, Pref("SelectedIndex"), select.NameLabel.text, select.PRLabel.text));

		// Set before the details object is activated, so its labels read them on enable.
		GameManager.RaceTitle = "NIGHT RUN";
		GameManager.RaceDetail = "BEAT THE CREW";
		details.gameObject.SetActive(true);
		Assert.Equal(("NIGHT RUN", "BEAT THE CREW"), (details.TitleLabel.text, details.DetailLabel.text));
		Click(level);
		// The level loads two frames after the click.
		Host.Frames(2);
		Assert.Equal("NightTrack", SceneManager.GetActiveScene().name);
	}

	/// <summary>The story menu holding mission 7, a time trial on NightTrack, with the race details and their race button.</summary>
	StoryMission Mission7 () {
		// Only the race details and level button are set by hand; Wire fills the rest, and the
		// root is activated last so the mission starts fully set.
		GameObject root = Make("Garage", null, false), story = Make("Story", root);
		StoryMission m = Make("Mission 7", story, false).AddComponent<StoryMission>();
		story.AddComponent<MissionManager>().MissionInUse = new[] { m.gameObject };
		m.RaceDetails = Wire(Make("Race Details", root, false).AddComponent<GetDetails>()).gameObject;
		m.LevelButton = Make("Level Button", m.RaceDetails).AddComponent<SendLevelName>();
		m.LevelName = "NightTrack";
		m.GameType = "TimeTrial";
		(m.RaceTitle, m.RaceDetail, m.MissionIndex, m.MissionName) = ("NIGHT RUN", "BEAT THE CLOCK", 7, "Mission 7");
		(m.myBonus, m.isGold, m.MissionTime, m.MissionTimeLabel) = (1500, true, 20000, "00:20:00");
		Wire(m);
		root.SetActive(true);
		return m;
	}

	/// <summary>The level: the player's two cars under a CarActivator, a running timer, the score and the finish line.</summary>
	FInishLine Trial () {
		// Cars are inactive and tagged Player under a CarActivator, with their reset script
		// disabled; the timer is started at once.
		GameObject root = Make("NightTrack", null, false), cars = Make("Player Cars", root), cam = Make("Main Camera", root);
		cars.AddComponent<CarActivator>().Cars = new[] { "BRZ", "GTR" }.Select(name => {
			GameObject car = Make(name, cars, false);
			car.tag = "Player";
			car.AddComponent<RCC_CarControllerV3>();
			car.AddComponent<CarResetAndWrongWay>().enabled = false;
			return car;
		}).ToArray();
		cam.AddComponent<RCC_Camera>();
		cam.AddComponent<AudioSource>();
		FInishLine finish = Make("Finish Line", root).AddComponent<FInishLine>();
		(finish.MainCam, finish.audioSource) = (cam, finish.gameObject.AddComponent<AudioSource>());
		finish.scoreManager = Make("Score", root).AddComponent<ScoreManager>();
		finish.scoreManager.GoldAmount = 5;
		finish.TimerObj = Label("Timer", root).gameObject.AddComponent<RaceTimer>();
		finish.TimerObj.myTimerLabel = finish.TimerObj.GetComponent<UILabel>();
		Wire(finish).TimerObj.StartNow();
		root.SetActive(true);
		return finish;
	}

	[Fact]
	public void AStoryMissionSetsUpItsRaceAndAReplayPaysNoGoldNorAdvances () {
		PlayerPrefs.SetInt("CurrentMission", 7);
		PlayerPrefs.SetInt("SelectedIndex", 1);
		StoryMission mission = null;
		FInishLine finish = null;
		// Loading a scene replaces the objects, so the handler rebuilds the garage or level each
		// time and stores them for the loop.
		SceneManager.sceneLoaded += (scene, mode) => {
			if (scene.name == "Garage")
				mission = Mission7();
			else if (scene.name == "NightTrack")
				finish = Trial();
		};
		// Two rounds: CurrentMission goes from 7 to 8 and stays 8, Gold stays at the score's 5,
		// but Money grows by the 1500 bonus each round (1500, then 3000).
		for (int round = 1; round <= 2; round++) {
			SceneManager.LoadScene("Garage");
			Host.Frame();
			ClickThrough(mission);
			GetDetails details = mission.RaceDetails.GetComponent<GetDetails>();
			Assert.Equal(("NIGHT RUN", "BEAT THE CLOCK"), (details.TitleLabel.text, details.DetailLabel.text));
			Click(mission.LevelButton);
			Host.Frames(2);
			Assert.Equal("NightTrack", SceneManager.GetActiveScene().name);
			// The level runs 4.1 s before the trigger is sent to the finish line.
			Host.Seconds(4.1f);
			BoxCollider crossed = Make("Player Trigger").AddComponent<BoxCollider>();
			crossed.tag = "PlayerCar";
			finish.SendMessage("OnTriggerEnter", crossed);
			finish.SendMessage("SaveScore");
			// SelectedIndex 1 makes the GTR the finishing car, and the label shows the mission's
			// own 00:20:00 time.
			Assert.Equal(("GTR", "00:20:00", "SUCCESS", 8, 5, 1500 * round),
				(finish.PlayerCar.name, finish.MissionTimeLabel.text, finish.FinishTitle.text, Pref("CurrentMission"), Pref("Gold"), Pref("Money")));
		}
	}

	[Theory]
	[InlineData(5, 0, true)]
	[InlineData(6, 1, false)]
	[InlineData(59, 9, false)]
	[InlineData(65, 10, false)]
	[InlineData(66, 11, false)]
	public void ChaptersHoldSixMissionsAndPromptForACar (int mission, int chapter, bool chosen) {
		PlayerPrefs.SetInt("CurrentMission", mission);
		if (chosen)
			PlayerPrefs.SetInt("SelectedIndex", 0);
		GetChapterDetails story = Make("Story", null, false).AddComponent<GetChapterDetails>();
		story.Chapters = Chapters(story.gameObject);
		Wire(story).gameObject.SetActive(true);
		Assert.Equal(new[] { chapter }, Shown(story.Chapters));
		Assert.Equal((!chosen, chosen ? "" : "TAP TO SELECT CAR"), (story.SelectCarIcon.activeSelf, story.CarNameLabel.text));
	}

	[Theory]
	[InlineData("Mission", "GTR", 4, false, 1, 5, "x 1", 0, 0)]
	[InlineData("Welcome", "BRZ", 1, false, 1, 3, "x 3", 0, 0)]
	[InlineData("Mission", "GTR", 9, false, 1, 10, "", 0, 0)]
	[InlineData("Mission", "GTR", 4, true, 1, 4, "", 2500, 0)]
	[InlineData("Mission", "GTR", 10, false, 2, 10, "", 0, 3)]
	public void ARewardCardGivesBlueprintsOnceElsePointsOrTokens (string type, string car, int found, bool replay, int seed, int after, string amount, int mod, int tokens) {
		GameManager.GameType = type;
		GameManager.RewardBluePrint = true;
		GameManager.BPCarName = GameManager.BPDisplayName = car;
		GameManager.AlreadyPlayed = replay;
		// Only the GTR total is set; the BRZ row runs with no total saved.
		PlayerPrefs.SetInt("GTRTotalBluePrints", 10);
		PlayerPrefs.SetInt(car + "BluePrints", found);
		MissionReward reward = Wire(Make("Reward Screen", null, false).AddComponent<MissionReward>());
		reward.FlipCard.SetActive(true);
		reward.gameObject.SetActive(true);
		// One frame lets the reward screen start before the seed is set, so only the flip uses it.
		Host.Frame();
		Random.InitState(seed);
		ClickThrough(Button(reward.FlipCard, reward.gameObject, "CardFlipped"));
		// No mod points and no tokens means the blueprint face was shown.
		bool bp = mod + tokens == 0;
		Assert.Equal((after, mod, tokens, amount, bp ? car : ""),
			(Pref(car + "BluePrints"), Pref("ModPoints"), Pref("Token"), reward.BPAmount_Label.text, reward.BPCarName.text));
		Assert.Equal(new[] { false, mod > 0, tokens > 0, bp, false }, On(reward.FlipCard, reward.Rewards[0], reward.Rewards[1], reward.Rewards[2], reward.ContinueButton));
		Host.Seconds(1.5f);
		// The continue button appears only after 1.5 s.
		Assert.True(reward.ContinueButton.activeSelf);
	}

	UnityReward Ads () {
		Wire(Make("CreditManager").AddComponent<CreditManager>());
		UnityReward ads = Wire(Make("Rewarded", null, false).AddComponent<UnityReward>());
		ads.gameObject.SetActive(true);
		Host.Frame();
		return ads;
	}

	[Theory]
	[InlineData(-1, "Google", 1)]
	[InlineData(0, "Google", 1)]
	[InlineData(1, "Unity", 0)]
	[InlineData(0, "", 1)]
	public void AWatchedAdPaysFromTheNetworkWhoseTurnItIs (int status, string shown, int next) {
		bool ready = shown != "";
		if (status >= 0)
			PlayerPrefs.SetInt("RewardAd_Status", status);
		UnityReward ads = Ads();
		if (ready) {
			RewardBasedVideoAd.Instance.MakeReady();
			Advertisement.MakeReady();
		}
		Click(Button(ads.gameObject, ads.gameObject, "ShowRewarded"));
		Host.Frame();
		// The network that showed its ad is no longer ready while the other's ad stays ready.
		Assert.Equal((shown == "Unity", shown == "Google"), (RewardBasedVideoAd.Instance.IsLoaded(), Advertisement.IsReady()));
		Assert.Equal((ready ? 2000 : 0, ready ? "2000" : "0", ready, !ready, next),
			(Pref("Money"), ads.creditManager.GetComponent<CreditManager>().MoneyLabel.text, ads.RewardReceived.activeSelf, ads.NoAds.activeSelf, Pref("RewardAd_Status")));
	}

	[Fact]
	public void TheGoldAdIsOnceUntilFourLaunches () {
		PlayerPrefs.SetInt("GoldRewarded", 1);
		PlayerPrefs.SetInt("GameStarted", 3);
		Advertisement.MakeReady();
		UnityReward ads = Ads();
		ads.ShowGoldRewarded();
		Assert.Equal((true, 0), (ads.NoAds.activeSelf, Pref("Gold")));
		PlayerPrefs.SetInt("GameStarted", 4);
		SceneManager.LoadScene("Garage");
		Host.Frame();
		ads = Ads();
		ads.ShowGoldRewarded();
		Assert.Equal((5, 1, "5"), (Pref("Gold"), Pref("GoldRewarded"), ads.creditManager.GetComponent<CreditManager>().GoldLabel.text));
	}

	GetSetQuality Quality () {
		// Set to Fantastic so the assert proves the manager replaces it: with nothing saved it
		// picks Fast and the middle selection.
		QualitySettings.currentLevel = QualityLevel.Fantastic;
		Make("QualityManager").AddComponent<QualityManager>();
		GetSetQuality quality = Wire(Make("Settings").AddComponent<GetSetQuality>());
		Host.Frame();
		return quality;
	}

	[Fact]
	public void AQualityChoiceIsShownAppliedSavedAndKept () {
		GetSetQuality quality = Quality();
		Assert.Equal(new[] { false, true, false }, On(quality.Selections));
		Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
		foreach (string name in new[] { "Low", "High" }) {
			ChangeQuality button = Make(name, quality.gameObject).AddComponent<ChangeQuality>();
			button.myIndex = name == "Low" ? 0 : 2;
			button.mySetting = name;
			button.getSet = quality;
			// Low maps to index 0 and Fastest, High to index 2 and Beautiful, and the button name
			// is saved under "Quality".
			ClickThrough(Wire(button));
			Assert.Equal(new[] { name == "Low", false, name == "High" }, On(quality.Selections));
			Assert.Equal((name == "Low" ? QualityLevel.Fastest : QualityLevel.Beautiful, name), (QualitySettings.currentLevel, PlayerPrefs.GetString("Quality")));
		}
		// A fresh manager reads the saved "High" back, showing selection 2 and Beautiful.
		Assert.Equal(new[] { false, false, true }, On(Quality().Selections));
		Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
	}

	[Fact]
	public void TipsLoadersShowRandomTips () {
		// With seed 2 the two loaders pick "Tune up" and then "Use nitro", in the order they
		// start.
		Random.InitState(2);
		TipsLoader[] loaders = { Make("Tips").AddComponent<TipsLoader>(), Make("More Tips").AddComponent<TipsLoader>() };
		foreach (TipsLoader tips in loaders)
			Wire(tips).Tips = new[] { "Shift late", "Use nitro", "Tune up" };
		Host.Frame();
		Assert.Equal(new[] { "Tune up", "Use nitro" }, loaders.Select(l => l.myLabel.text));
	}

	[Fact]
	public void ItemsAreEquippedAndSwapped () {
		InvBaseItem.Slot W = InvBaseItem.Slot.Weapon, H = InvBaseItem.Slot.Head;
		InvBaseItem sword = new InvBaseItem { name = "Sword", slot = W, id = 1 },
			helmet = new InvBaseItem { name = "Helmet", slot = H, id = 2 },
			axe = new InvBaseItem { name = "Axe", slot = W, id = 3 };
		// The database holds ids 1, 2 and 3; id 9 in the equip list matches none.
		InvDatabase.list.Add(new InvDatabase { items = { sword, helmet, axe } });
		GameObject hero = Make("Hero");
		InvEquipment gear = hero.AddComponent<InvEquipment>();
		hero.AddComponent<EquipItems>().itemIDs = new[] { 1, 9, 2 };
		UIEquipmentSlot slot = Wire(Make("Weapon Slot").AddComponent<UIEquipmentSlot>());
		slot.equipment = gear;
		slot.slot = W;
		Host.Frame();
		// Ids 1 and 2 are equipped, 9 only logs a warning, and EquipItems removes itself once
		// done.
		Assert.Equal((sword, helmet), (gear.GetItem(W).baseItem, gear.GetItem(H).baseItem));
		Assert.Equal(new[] { "Warning: Can't resolve the item ID of 9" }, Host.Log);
		Assert.Equal((null, "Sword"), (hero.GetComponent<EquipItems>(), slot.label.text));

		// Clicking a slot while carrying the axe equips it and leaves the sword carried.
		UIItemSlot.carried = new InvGameItem(3, axe);
		Click(slot);
		Host.Frame();
		Assert.Equal(("Axe", sword), (slot.label.text, UIItemSlot.carried.baseItem));
		EquipRandomItem random = Make("Random").AddComponent<EquipRandomItem>();
		random.equipment = gear;
		// With seed 1 the random equip puts the sword back in the weapon slot.
		Random.InitState(1);
		Click(random);
		Assert.Equal(sword, gear.GetItem(W).baseItem);
	}
}
