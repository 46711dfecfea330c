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

	readonly BackButton back;

	public MenuTests () {
		back = Make("Back Button").AddComponent<BackButton>();
		SceneManager.sceneLoaded += (scene, mode) => Scenes.LayOut(scene.name);
	}

	static Component Add (GameObject go, Type type) {
		return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
	}

	static GameObject Get (object c, string field) {
		return (GameObject)c.GetType().GetField(field).GetValue(c);
	}

	/// <summary>What the inspector would put in an unset field: the back button, a button effect,
	/// else a new inactive object (with the component asked for) under root; three of an array.</summary>
	object Part (Type t, string name, GameObject root) {
		if (t == typeof(BackButton))
			return back;
		if (name == "ButtonEffect")
			return Effect(root);
		if (t == typeof(GameObject))
			return Make(name, root, false);
		if (t.IsSubclassOf(typeof(Component)))
			return Add(Make(name, root, false), t);
		if (t == typeof(Cards) || t == typeof(RareCards))
			return Wire(Activator.CreateInstance(t), root);
		if (!t.IsArray || t.GetElementType().IsPrimitive || t == typeof(string[]))
			return null;
		Array a = Array.CreateInstance(t.GetElementType(), 3);
		for (int i = 0; i < 3; i++)
			a.SetValue(Part(t.GetElementType(), name + i, root), i);
		return a;
	}

	/// <summary>Fills c's unset fields as the inspector would.</summary>
	T Wire<T> (T c, GameObject root = null) {
		root = root ?? (c as Component).transform.root.gameObject;
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.GetValue(c) == null)
				f.SetValue(c, Part(f.FieldType, f.Name, root));
		return c;
	}

	/// <summary>A button under parent whose click sends msg to target.</summary>
	static GameObject Button (GameObject parent, GameObject target, string msg) {
		msgToParent button = Make(msg, parent).AddComponent<msgToParent>();
		button.Parent = target;
		button.msg = msg;
		return button.gameObject;
	}

	static GameObject Menu (string name, GameObject parent) {
		GameObject menu = Make(name, parent, false);
		menu.AddComponent<Animation>();
		menu.AddComponent<AnimSpeed>().AnimName = "MenuIn";
		return menu;
	}

	CreditManager Credits () {
		return Wire(Make("CreditManager").AddComponent<CreditManager>());
	}

	static int Pref (string key) {
		return PlayerPrefs.GetInt(key);
	}

	// Job 2

	[Fact]
	public void FirstRunOpensOnTheWelcomeScreenThenTheGarage () {
		MenuManager menus = Wire(Make("Garage", null, false).AddComponent<MenuManager>());
		GameObject toGarage = Button(menus.WelcomeScreen, menus.gameObject, "ShowGarage");
		menus.gameObject.SetActive(true);
		Assert.True(menus.WelcomeScreen.activeSelf);
		Assert.Equal(3, Pref("BRZBluePrints"));
		Assert.False(back.Clickable);

		ClickThrough(toGarage.transform);
		Assert.False(menus.WelcomeScreen.activeSelf);
		Assert.True(menus.GarageMenu.activeSelf);
		Assert.False(menus.MainMenu.activeSelf);
		Assert.Equal(myState.atGarage, back.state);
		Assert.False(back.Clickable);
	}

	[Theory]
	[InlineData(true, "StoryMenu", myState.atStory)]
	[InlineData(false, "MainMenu", myState.atMain)]
	public void LaterRunsOpenOnTheStoryMenuAfterAStoryRaceElseTheMainMenu (bool fromStory, string menu, myState state) {
		PlayerPrefs.SetString("FirstRun", "Done");
		GameManager.FromStory = fromStory;
		back.state = myState.atFlip;
		MenuManager menus = Wire(Make("Garage", null, false).AddComponent<MenuManager>());
		menus.gameObject.SetActive(true);
		GameObject[] all = { menus.MainMenu, menus.StoryMenu, menus.WelcomeScreen, menus.GarageMenu };
		Assert.Equal(new[] { menu }, all.Where(m => m.activeSelf).Select(m => m.name));
		Assert.Equal(state, back.state);
		Assert.Equal(fromStory, menus.carSelect.isClickable);
		Assert.Equal(0, Pref("BRZBluePrints"));
	}

	// Job 3

	[Fact]
	public void WelcomeRaceSetsTheRaceAndGoesThroughLoadingToDayTrack () {
		CarActivator.PlayerIndex = 2;
		SceneManager.LoadScene("Splash");
		Host.Seconds(6.1f);
		UICamera.Click(GameObject.Find("Welcome Race Button"));
		Assert.Equal(new object[] { "Welcome", "FOR PAUL", "PAYBACK", 3500, true, "BRZ", "Subaru BRZ", 0 },
			new object[] { GameManager.GameType, GameManager.RaceTitle, GameManager.RaceDetail, GameManager.myBonus,
				GameManager.RewardBluePrint, GameManager.BPCarName, GameManager.BPDisplayName, CarActivator.PlayerIndex });
		Host.Seconds(0.1f);
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);
		Host.Frame();
		Assert.Equal("DayTrack", SceneManager.GetActiveScene().name);
	}

	// Job 4

	[Theory]
	[InlineData(typeof(ShowGarage), "MyMenu", "NextMenu", myState.atGarageFromStory, "CamFOV_Garage")]
	[InlineData(typeof(ShowStoryMenu), "MyMenu", "NextMenu", myState.atStory, "CamFOV_Garage")]
	[InlineData(typeof(ShowSettings), "MyMenu", "NextMenu", myState.atSettings, "CamFOV_Garage")]
	[InlineData(typeof(ShowBlackMarketMain), "MyMenu", "NextMenu", myState.atBlackMarketMain, "CamFOV_Garage")]
	[InlineData(typeof(ShowSupplyDrop), "MyMenu", "NextMenu", myState.atBlackMarketSub, "CamFOV_Garage")]
	[InlineData(typeof(ShowCustomization), "CustomizationMain", "CustomizationSub", myState.atCustomizationSub, "CamToMods")]
	[InlineData(typeof(ShowColors), "CustomizationMain", "ColorsMain", myState.atColorType, "CamToPaint")]
	[InlineData(typeof(ShowColorPalette), "ColorButtons", "ColorPalette", myState.atRimPaint, "CamToRimPaint")]
	[InlineData(typeof(ShowUpgrades), "CustomizationMain", "UpgradesMain", myState.atUpgrades, "CamToUpgrades")]
	[InlineData(typeof(ShowRimMods), "ModsMenu", "RimModsMain", myState.atRimMods, "CamToRimMods")]
	[InlineData(typeof(ShowHoodMods), "ModsMenu", "HoodModsMain", myState.atHoodMods, "CamToHoodMods")]
	[InlineData(typeof(ShowHeadlightMods), "ModsMenu", "HeadlightModsMain", myState.atHeadlightMods, "CamToHeadlightMods")]
	[InlineData(typeof(ShowScoopMods), "ModsMenu", "ScoopModsMain", myState.atScoopMods, "CamToScoopMods")]
	[InlineData(typeof(ShowSpoilerMods), "ModsMenu", "SpoilerModsMain", myState.atSpoilerMods, "CamToSpoilerMods")]
	[InlineData(typeof(ShowRSpoilerMods), "ModsMenu", "RSpoilerModsMain", myState.atRSpoilerMods, "CamToRSpoilerMods")]
	[InlineData(typeof(ShowBodyKitMods), "ModsMenu", "BodyKitModsMain", myState.atBodyKitMods, "CamToBodyKitMods")]
	[InlineData(typeof(ShowTuning), "TilesMain", "myPopUp", myState.atUpgradesSub, null)]
	[InlineData(typeof(ShowRewardedPopUp), null, "RewardedMenu", myState.atFlip, null)]
	public void AMenuButtonShowsTheNextMenuAfterItsEffect (Type type, string from, string to, myState state, string clip) {
		Animation cam = MainCamera();
		GameObject root = Make("Garage", null, false);
		Component button = Add(Make("Button", root), type);
		if (from == "MyMenu")
			type.GetField(from).SetValue(button, Menu(from, root));
		Wire(button);
		foreach (FieldInfo f in type.GetFields())
			if (f.FieldType == typeof(bool))
				f.SetValue(button, true);
		if (button is ShowCustomization custom)
			custom.carManager.CarIndex = 1;
		if (from != null)
			Get(button, from).SetActive(true);
		root.SetActive(true);
		back.state = myState.atFlip;
		cam[clip ?? "None"].normalizedTime = 0.5f;
		cam[clip ?? "None"].speed = -1f;

		Click(button);
		Assert.False(Get(button, to).activeSelf);
		Host.Seconds(0.1f);
		Assert.True(Get(button, to).activeSelf);
		if (from == "MyMenu")
			Assert.Equal(-1f, Get(button, from).GetComponent<Animation>()["MenuIn"].speed);
		else if (from != null)
			Assert.False(Get(button, from).activeSelf);
		Assert.Equal(state, back.state);
		if (clip != null)
			Assert.True(cam.IsPlaying(clip));
		if (clip != null && clip.StartsWith("CamTo"))
			Assert.Equal((0f, 1f), (cam[clip].normalizedTime, cam[clip].speed));
		if (button is ShowCustomization shown)
			Assert.Equal(new[] { false, true, false, true }, new[] { shown.Cars[0], shown.Cars[1], shown.CarModsMenu[0], shown.CarModsMenu[1] }.Select(c => c.activeSelf));
	}

	[Fact]
	public void TuningOpensNothingWhenMaxed () {
		ShowTuning tuning = Wire(Make("Tuning", null, false).AddComponent<ShowTuning>());
		tuning.Maxed.SetActive(true);
		tuning.TilesMain.SetActive(true);
		tuning.gameObject.SetActive(true);
		back.state = myState.atUpgrades;
		ClickThrough(tuning);
		Assert.True(tuning.TilesMain.activeSelf);
		Assert.False(tuning.myPopUp.activeSelf);
		Assert.Equal(myState.atUpgrades, back.state);
	}

	[Fact]
	public void CloseButtonsCloseTheirMenuOrQuit () {
		CloseButton close = Make("Close").AddComponent<CloseButton>(), quit = Make("Quit").AddComponent<CloseButton>();
		close.myMain = Make("Popup");
		quit.myMain = Make("Exit Popup");
		quit.isQuit = true;
		Click(close);
		Assert.False(close.myMain.activeSelf);
		Assert.False(Host.QuitRequested);
		Click(quit);
		Assert.True(Host.QuitRequested);
		Assert.True(quit.myMain.activeSelf);
	}

	[Fact]
	public void PaletteTabsSwapThePalettesTitleAndTints () {
		GameObject[] palettes = { Make("Body Palette"), Make("Rim Palette", null, false) };
		UISprite[] tabs = { Sprite("Body Tab"), Sprite("Rim Tab") };
		UILabel title = Label("Title");
		GameObject apply = Make("Apply");
		Color on = new Color(1f, 0f, 0f), off = new Color(0.5f, 0.5f, 0.5f);
		for (int i = 0; i < 2; i++) {
			tabs[i].gameObject.AddComponent<UIButton>();
			ShowPalette tab = tabs[i].gameObject.AddComponent<ShowPalette>();
			tab.myPalette = palettes[i];
			tab.otherPalette = palettes[1 - i];
			tab.myButton = tabs[i];
			tab.OtherButton = tabs[1 - i];
			tab.Title = title;
			tab.myTitle = i == 0 ? "BODY" : "RIM";
			tab.SelectedColor = on;
			tab.OtherColor = off;
			tab.ApplyButton = apply;
		}
		for (int i = 1; i >= 0; i--) {
			apply.SetActive(true);
			Click(tabs[i]);
			Assert.True(palettes[i].activeSelf);
			Assert.False(palettes[1 - i].activeSelf);
			Assert.Equal(i == 0 ? "BODY" : "RIM", title.text);
			Assert.Equal((on, on), (tabs[i].color, tabs[i].GetComponent<UIButton>().defaultColor));
			Assert.Equal((off, off), (tabs[1 - i].color, tabs[1 - i].GetComponent<UIButton>().hover));
			Assert.False(apply.activeSelf);
		}
	}

	// Job 12

	static GameObject Popup (GameObject root, out GameObject ok) {
		GameObject popup = Make("Popup", root, false);
		ok = Make("OK", popup);
		ok.AddComponent<PopupOkay>();
		ok.AddComponent<CloseButton>().myMain = popup;
		return popup;
	}

	BlackMarketManager Market (int found = 0) {
		Credits();
		GameObject root = Make("Black Market", null, false);
		BlackMarketManager market = root.AddComponent<BlackMarketManager>();
		market.CarNames = market.CarDisplayName = new[] { "BRZ", "GTR", "M3", "RX7", "S15", "EVO", "R34", "NSX", "Supra" };
		foreach (string car in market.CarNames) {
			PlayerPrefs.SetInt(car + "TotalBluePrints", 10);
			PlayerPrefs.SetInt(car + "BluePrints", found);
		}
		market.PurchasePopUp = Popup(root, out market.PurchaseDone);
		market.ErrorPopUp = Popup(root, out market.ErrorContinue);
		Wire(market);
		for (int i = 0; i < 6; i++) {
			FlipCard card = (i < 3 ? market.FlipCards[i] : market.RareFlipCards[i - 3]).AddComponent<FlipCard>();
			card.blackMarketManager = market;
			card.myIndex = i % 3;
			card.isRare = i > 2;
			Wire(card);
		}
		return market;
	}

	[Fact]
	public void ARareCrateBoughtWithGoldPaysOnTheFlippedCardAndLocksTheOthers () {
		PlayerPrefs.SetInt("Gold", 25);
		BlackMarketManager market = Market(4);
		ShowSupplyDrop crate = Make("Rare Crate").AddComponent<ShowSupplyDrop>();
		crate.MyMenu = Menu("Black Market Main", null);
		crate.NextMenu = market.gameObject;
		crate.blackMarketManager = market;
		crate.myDropIndex = 1;
		ClickThrough(Wire(crate));
		Assert.Equal(new[] { false, true, false }, market.SupplyDrops.Select(d => d.activeSelf));

		Click(Button(market.SupplyDrops[1], market.gameObject, "PurchaseRare").transform);
		Assert.Equal(5, Pref("Gold"));
		Assert.Equal("5", market.creditManager.GetComponent<CreditManager>().GoldLabel.text);
		Assert.False(market.SupplyDrops[1].activeSelf);
		Assert.Equal(myState.atFlip, back.state);
		Click(market.PurchaseDone.transform);
		Assert.False(market.PurchasePopUp.activeSelf);
		Assert.True(market.ShowDropDetails[1].activeSelf);

		ClickThrough(market.RareFlipCards[0].transform);
		Assert.False(market.RareFlipCards[0].activeSelf);
		Assert.True(market.RareSupply[0].activeSelf);
		Assert.Equal(new[] { "BLUE PRINTS", "GTR", "x 1" }, new[] { market.RareCardSetup[0].Title.text, market.RareCardSetup[0].Details.text, market.BPAmount_Label[0].text });
		Assert.Equal(5, Pref("GTRBluePrints"));
		ClickThrough(market.RareFlipCards[1].transform);
		Assert.True(market.RareFlipCards[1].activeSelf);
		Assert.False(market.RareSupply[1].activeSelf);
	}

	[Theory]
	[InlineData("PurchaseCommon", "Money", 10500, 0, true)]
	[InlineData("PurchaseCommon", "Money", 10499, 0, false)]
	[InlineData("PurchaseRare", "Gold", 19, 1, false)]
	public void ACrateIsBoughtOnlyWhenAffordable (string buy, string coin, int have, int drop, bool bought) {
		PlayerPrefs.SetInt(coin, have);
		BlackMarketManager market = Market();
		market.gameObject.SetActive(true);
		market.SendMessage(buy);
		Assert.Equal(bought ? 0 : have, Pref(coin));
		Assert.Equal(new[] { bought, bought, !bought }, new[] { market.PurchasePopUp, market.FlipCards[2], market.ErrorPopUp }.Select(g => g.activeSelf));
		Click((bought ? market.PurchaseDone : market.ErrorContinue).transform);
		Assert.True((bought ? market.ShowDropDetails : market.SupplyDrops)[drop].activeSelf);
		Assert.False((bought ? market.PurchasePopUp : market.ErrorPopUp).activeSelf);
	}

	[Theory]
	[InlineData(false, 1, 0, "ModPoints", 1000)]
	[InlineData(false, 9, 1, "NSXBluePrints", 10)]
	[InlineData(false, 2, 2, "Token", 3)]
	[InlineData(true, 14, 0, "ModPoints", 8000)]
	[InlineData(true, 1, 1, "GTRBluePrints", 10)]
	[InlineData(true, 4, 2, "Token", 3)]
	public void AFlippedCardPaysItsRewardAndLocksTheOthers (bool rare, int seed, int face, string key, int value) {
		PlayerPrefs.SetInt(rare ? "Gold" : "Money", 20000);
		BlackMarketManager market = Market(9);
		market.gameObject.SetActive(true);
		market.SendMessage(rare ? "PurchaseRare" : "PurchaseCommon");
		GameObject[] cards = rare ? market.RareFlipCards : market.FlipCards;
		object setup = rare ? market.RareCardSetup[1] : market.CardSetup[1];
		Random.InitState(seed);
		ClickThrough(cards[1].transform);
		Assert.Equal(value, Pref(key));
		Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == face), ((GameObject[])setup.GetType().GetField("myCards").GetValue(setup)).Select(g => g.activeSelf));
		Assert.Equal(new[] { "MOD POINTS", "BLUE PRINTS", "TUNE TOKEN" }[face], ((UILabel)setup.GetType().GetField("Title").GetValue(setup)).text);
		Assert.False(cards[0].GetComponent<FlipCard>().isFlipable);
	}

	[Fact]
	public void ACompleteCarOrTheTokenCapRollsTheCardAgain () {
		PlayerPrefs.SetInt("Money", 10500);
		PlayerPrefs.SetInt("Token", 12);
		BlackMarketManager market = Market(10);
		market.gameObject.SetActive(true);
		market.SendMessage("PurchaseCommon");
		Random.InitState(2);
		ClickThrough(market.FlipCards[0].transform);
		Assert.Equal(new[] { "Log: 15", "Log: 8", "Log: BLUE PRINTS" }, Host.Log.Take(3));
		Assert.Equal("Log: MOD REWARD", Host.Log.Last());
		Assert.Equal((1000, 12, 10), (Pref("ModPoints"), Pref("Token"), Pref("NSXBluePrints")));
	}
}
