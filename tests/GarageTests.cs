/*
 * Builds a garage scene in code under an inactive root and drives it through clicks, SendMessage
 * calls and simulated time. The scene holds two cars, BRZ at index 0 and GTR at index 1, along
 * with popups, a story selector and a reveal. It checks saved PlayerPrefs keys, label texts,
 * colours and which objects are active. The constructor wires the shared objects. Builder helpers
 * then hang cards, swatches, parts shops and upgrade panels on the same car manager, popups and
 * back button. Most tests save PlayerPrefs first and then activate root, so components read those
 * values when they first run. The reflection helpers Set and Get fill fields by name, which lets
 * one builder serve many component types.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The garage, customization and upgrades on the Garage scene's objects, with two cars, BRZ and GTR.</summary>
public class GarageTests : GameTest {

	/// <summary>
	/// Blue sits at index 1 of every car's Colors and is each car's stock colour, so tests tell
	/// stock paint from applied paint by comparing against these three.
	/// </summary>
	static readonly Color Red = new Color(1, 0, 0), Blue = new Color(0, 0, 1), Green = new Color(0, 1, 0);
	/// <summary>
	/// The order matters: it matches the first seven arrays of AllParts and the shops returned by
	/// Shops, so index i names the same part kind in all three. It also builds save keys such as
	/// "GTRHoodIndex".
	/// </summary>
	static readonly string[] Kinds = { "Rim", "Hood", "Headlight", "Scoop", "Spoiler", "RSpoiler", "BodyKit" };
	/// <summary>
	/// Root stays inactive until a test activates it, so no garage component runs before the test
	/// has saved its PlayerPrefs.
	/// </summary>
	readonly GameObject root, purchasePopUp, errorPopUp, garage, carsMain, customization, story;
	readonly PopupOkay purchaseOk, errorOk;
	readonly CreditManager credits;
	readonly BackButton back;
	readonly CarManager carManager;
	readonly SelectCar select;
	readonly CarReveal reveal;
	readonly Animation cam;

	/// <summary>The garage under an inactive root.</summary>
	public GarageTests () {
		// The camera lies outside root and is active from the start; the reveal's five shot clips
		// are added to its Animation below.
		cam = MainCamera();
		root = Make("Garage", null, false);
		credits = Make("CreditManager", root).AddComponent<CreditManager>();
		// The loop variable must match a public CreditManager field name exactly; otherwise
		// GetField returns null and Set throws NullReferenceException.
		foreach (string label in new[] { "MoneyLabel", "GoldLabel", "ModLabel", "TokenLabel" })
			Set(credits, label, Label(label, root));
		back = Make("Back", root).AddComponent<BackButton>();
		// Both popups are built alike. Each OK object carries a CloseButton whose myMain is its
		// popup, and the PopupOkay on it is what tests click.
		purchaseOk = PopUp(out purchasePopUp);
		errorOk = PopUp(out errorPopUp);
		carManager = Make("Car Manager", root).AddComponent<CarManager>();
		// CarNames and Cars run in the same order, so CarIndex 0 always means BRZ and 1 means GTR.
		carManager.CarNames = new[] { "BRZ", "GTR" };
		carManager.Cars = new[] { Car("BRZ"), Car("GTR") };
		garage = Make("Garage Main", root);
		carsMain = Make("Cars Main", garage);
		// Customization and story start hidden; card clicks are what show them.
		customization = Make("Customization Main", root, false);
		story = Make("Story Main", root, false);
		select = Make("Select Car", story).AddComponent<SelectCar>();
		// The selector shares the same name array instance as the car manager rather than a copy.
		select.CarName = carManager.CarNames;
		select.DisplayName = new[] { "My BRZ", "My GTR" };
		select.NameLabel = Label("Name", story);
		select.PRLabel = Label("PR", story);
		reveal = Make("New Car", root, false).AddComponent<CarReveal>();
		reveal.carManager = carManager;
		// Each shot becomes a 2 s camera clip; the reveal test steps 2.7 s per shot to pass one
		// clip and its fade.
		reveal.CamAnims = new[] { "Shot0", "Shot1", "Shot2", "Shot3", "Shot4" };
		foreach (string shot in reveal.CamAnims)
			cam.AddClip(shot, 2f);
		reveal.BlackFade = Make("Black Fade", reveal.gameObject);
		reveal.BlackFade.AddComponent<Animation>().AddClip("BlackFade", 1f);
		// The reveal test expects the BlackFade state's speed to read back as this value, and as
		// its negative when fading out.
		reveal.FadeSpeed = 2;
		reveal.Loader = Make("Loader", reveal.gameObject);
		reveal.ContinueButton = Make("Continue", reveal.gameObject);
	}

	/// <summary>
	/// The popup is inactive under root, and its OK child closes it. The out parameter hands back
	/// the popup while the return value is the OK component.
	/// </summary>
	PopupOkay PopUp (out GameObject popUp) {
		popUp = Make("PopUp", root, false);
		GameObject ok = Make("Ok", popUp);
		ok.AddComponent<CloseButton>().myMain = popUp;
		return ok.AddComponent<PopupOkay>();
	}

	/// <summary>A car with three colours (stock 1), two of each rim and part, and two kits.</summary>
	GameObject Car (string name) {
		// Each car starts inactive, so after ShowCar only the chosen car is active; several tests
		// assert exactly that.
		GameObject go = Make(name, carManager.gameObject, false);
		CarCustomizationData car = go.AddComponent<CarCustomizationData>();
		car.CarName = name;
		car.DisplayName = "My " + name;
		car.Colors = new[] { Red, Blue, Green };
		// Stock index 1 selects Blue, which is why a BRZ with nothing saved shows Blue and stores
		// BodyPaintIndex 1.
		car.StockColorIndex = 1;
		car.BodyMaterial = new Material();
		car.RimMaterials = new[] { new Material(), new Material() };
		// Split with no arguments cuts on whitespace into eleven field names, and each field gets
		// two inactive-by-default child parts.
		foreach (string parts in "FL_Rims FR_Rims BL_Rims BR_Rims Headlights Scoops RSpoilers Spoilers Hoods FrontBumpers Exhausts".Split())
			Set(car, parts, new[] { Make("Part", go), Make("Part", go) });
		// All three fields share one empty array, so these kinds have no parts to show.
		car.RearBumpers = car.SideSkirts = car.WheelArchs = new GameObject[0];
		car.HaveRoofScoop = car.HasRSpoiler = true;
		car.Body = Make("Body", go).transform;
		car.WheelTransforms = Enumerable.Range(0, 4).Select(i => Make("Wheel", go).transform).ToArray();
		// Kit i groups FrontBumpers[i] with Exhausts[i] and raises the body by i. Example: GTR
		// saved with BodyKit index 1 should leave its body at (0, 1, 0).
		car.KitSetup = Enumerable.Range(0, 2).Select(i => new BodyKits {
			Kits = new[] { car.FrontBumpers[i], car.Exhausts[i] }, BodyPos = new Vector3(0, i, 0), RimPos = new Vector3[4] }).ToArray();
		car.PurchasePopUp = purchasePopUp;
		car.PurchaseContinue = purchaseOk.gameObject;
		car.ErrorPopUp = errorPopUp;
		car.ErrorContinue = errorOk.gameObject;
		return go;
	}

	/// <summary>
	/// Fetches the customization component of the car at index car in carManager.Cars.
	/// </summary>
	CarCustomizationData Data (int car) {
		return carManager.Cars[car].GetComponent<CarCustomizationData>();
	}

	/// <summary>Every part array, the first seven in the order of Kinds.</summary>
	static GameObject[][] AllParts (CarCustomizationData c) {
		// FrontBumpers stands at position six for BodyKit because each kit's first object is a
		// front bumper. The trailing four arrays show along with a chosen rim or kit.
		return new[] { c.FL_Rims, c.Hoods, c.Headlights, c.Scoops, c.Spoilers, c.RSpoilers, c.FrontBumpers, c.FR_Rims, c.BL_Rims, c.BR_Rims, c.Exhausts };
	}

	/// <summary>The index of the one part shown, or -1 when not exactly one shows.</summary>
	static int Shown (GameObject[] parts) {
		// Example: [inactive, active] gives 1; both active or both inactive give -1, so a test
		// expecting 0 or 1 fails on either.
		return parts.Count(p => p.activeSelf) == 1 ? Array.FindIndex(parts, p => p.activeSelf) : -1;
	}

	static void Save (string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}

	/// <summary>
	/// Unity's GetInt gives 0 for a key never saved, which the tests rely on for untouched levels
	/// and indices.
	/// </summary>
	static int Saved (string key) {
		return PlayerPrefs.GetInt(key);
	}

	static string Str (string key) {
		return PlayerPrefs.GetString(key);
	}

	/// <summary>
	/// Type.GetField with only a name finds public fields only, so every field set this way must be
	/// public.
	/// </summary>
	static void Set (object o, string field, object value) {
		o.GetType().GetField(field).SetValue(o, value);
	}

	static object Get (object o, string field) {
		return o.GetType().GetField(field).GetValue(o);
	}

	/// <summary>
	/// Overloads the base Click(Component) for bare GameObjects such as Buy and Apply buttons.
	/// </summary>
	static void Click (GameObject button) {
		UICamera.Click(button);
	}

	static GameObject[] Sprites (GameObject parent, int count) {
		return Enumerable.Range(0, count).Select(i => Sprite("Sprite", parent).gameObject).ToArray();
	}

	/// <summary>
	/// Joins label texts with one space. For example, labels reading "100" and "2" give "100 2",
	/// which keeps multi-label checks to one string.
	/// </summary>
	static string Texts (params UILabel[] labels) {
		return string.Join(" ", labels.Select(l => l.text));
	}

	static Color[] Colors (GameObject[] sprites) {
		return sprites.Select(s => s.GetComponent<UISprite>().color).ToArray();
	}

	[Fact]
	public void CreditsShowBalancesAndAddRewards () {
		Save("Money", 100);
		Save("Gold", 2);
		Save("ModPoints", 300);
		Save("Token", 4);
		UILabel[] labels = { credits.MoneyLabel, credits.GoldLabel, credits.ModLabel, credits.TokenLabel };
		// Activating root runs the credit manager, and one Host frame later its labels show the
		// four saved balances.
		root.SetActive(true);
		Host.Frame();
		Assert.Equal("100 2 300 4", Texts(labels));
		Save("Token", 7);
		// Together the two AddReward calls take money from 100 to 2100 and leave gold and mod
		// points unchanged. The token label picks up the newly saved 7.
		credits.SendMessage("AddReward", false);
		credits.SendMessage("AddReward", true);
		Assert.Equal("2100 7 300 7", Texts(labels));
	}

	/// <summary>A card in the car list: PR 100 + index, speed 200, two of five stars.</summary>
	CarLocked Card (string name, int index, int total) {
		// The card stays inactive until every field is wired and is activated at the end, so it
		// sees a complete setup when it enables.
		GameObject go = Make(name + " Card", carsMain, false);
		CarLocked card = go.AddComponent<CarLocked>();
		card.CarName = name;
		card.CarIndex = index;
		card.TotalBluePrints = total;
		// GTR at index 1 gets PR 101, the value later expected in its label, in GTRCarPR and in
		// the story selector.
		card.CarPR = 100 + index;
		card.CarTopSpeed = 200;
		card.CarStars = 2;
		foreach (string label in new[] { "BluePrintsLabel", "CarLabel", "CarPR_Label" })
			Set(card, label, Label(label, go));
		card.CarIcon = Sprite("Icon", go);
		card.ButtonBase = Sprite("Base", go);
		card.SearchButton = Make("Search", go);
		card.BuildIcon = Make("Build", go, false);
		card.PR_Base = Make("PR", go);
		card.CarStarsSprites = Sprites(go, 5);
		// Tests read state from colour: red marks a card with no blueprints, green one with
		// blueprints found and blue a built car. Green stars over white mark the star count.
		card.LockedColor = card.LabelColor = card.NotFoundColor = Red;
		card.FoundColor = card.StarColor = Green;
		card.BuiltColor = Blue;
		card.ButtonEffect = Effect(go);
		card.carManager = carManager;
		card.backButton = back;
		card.CarsMain = carsMain;
		card.GarageMain = garage;
		card.CustomizationMain = customization;
		card.NewCarEffect = reveal.gameObject;
		card.StoryMain = story;
		card.SelectButton = select;
		go.SetActive(true);
		return card;
	}

	[Fact]
	public void CardBuildsItsCarThenOpensCustomization () {
		// BRZ is already built and GTR holds 2 of its 2 blueprints, so clicking GTR builds it.
		PlayerPrefs.SetString("BRZ", "Unlocked");
		Save("GTRBluePrints", 2);
		CarLocked brz = Card("BRZ", 0, 3), gtr = Card("GTR", 1, 2);
		// Starts false so the test can check that building re-enables the back button.
		back.Clickable = false;
		root.SetActive(true);
		ClickThrough(gtr);
		Assert.Equal("Unlocked", Str("GTR"));
		Assert.True(back.Clickable && back.state == myState.atCustomizationMain);
		// Building alone writes neither FirstRun nor the car's PR; the PR appears only once the
		// car list is shown again.
		Assert.False(carsMain.activeSelf || gtr.BuildIcon.activeSelf || PlayerPrefs.HasKey("FirstRun") || PlayerPrefs.HasKey("GTRCarPR"));
		// The reveal shows the new car.
		Assert.True(reveal.gameObject.activeSelf && carManager.Cars[1].activeSelf && !carManager.Cars[0].activeSelf);

		// Closing the reveal and re-enabling the car list makes the card refresh as built. That
		// refresh is when GTRCarPR 101 is saved and the two of five stars turn green.
		reveal.gameObject.SetActive(false);
		carsMain.SetActive(true);
		Assert.Equal(101, Saved("GTRCarPR"));
		Assert.Equal("101", gtr.CarPR_Label.text);
		Assert.Equal(Blue, gtr.ButtonBase.color);
		Assert.Equal(new[] { Green, Green, Color.white, Color.white, Color.white }, Colors(gtr.CarStarsSprites));
		// A built BRZ card goes straight to customization, plays CamToCar on the main camera and
		// shows only the BRZ.
		ClickThrough(brz);
		Assert.True(customization.activeSelf && !garage.activeSelf && cam.IsPlaying("CamToCar"));
		Assert.True(carManager.Cars[0].activeSelf && !carManager.Cars[1].activeSelf);

		// In story selection a built card picks its car.
		garage.SetActive(true);
		// In selection mode a built card picks the car for the story instead. It saves
		// SelectedIndex, shows the story screen and fills the selector's name and PR labels.
		gtr.isSelection = true;
		ClickThrough(gtr);
		Assert.True(Saved("SelectedIndex") == 1 && back.state == myState.atStory);
		Assert.True(story.activeSelf && !garage.activeSelf && select.isClickable);
		Assert.Equal("My GTR 101", Texts(select.NameLabel, select.PRLabel));
	}

	[Fact]
	public void LockedCardShowsBlueprintsAndBuildsWithAll () {
		Save("BRZBluePrints", 3);
		CarLocked brz = Card("BRZ", 0, 3), gtr = Card("GTR", 1, 2);
		root.SetActive(true);
		// GTR with no blueprints shows 0/2 in red, keeps Search visible and hides its PR base and
		// stars.
		Assert.Equal("BluePrints 0/2", gtr.BluePrintsLabel.text);
		Assert.Equal(new[] { Red, Red, Red }, new[] { gtr.ButtonBase.color, gtr.CarIcon.color, gtr.CarLabel.color });
		Assert.True(gtr.SearchButton.activeSelf && !gtr.PR_Base.activeSelf && !gtr.CarStarsSprites[0].activeSelf);
		ClickThrough(gtr);
		Save("GTRBluePrints", 1);
		// Toggling the list off and on makes the card re-read its blueprint count, turning 0/2
		// into 1/2.
		carsMain.SetActive(false);
		carsMain.SetActive(true);
		Assert.Equal("BluePrints 1/2", gtr.BluePrintsLabel.text);
		Assert.Equal(Green, gtr.ButtonBase.color);
		Assert.True(gtr.SearchButton.activeSelf && !gtr.BuildIcon.activeSelf);
		// One of two blueprints is not enough: the click leaves GTR locked and shows no reveal.
		ClickThrough(gtr);
		Assert.True(Str("GTR") == "Locked" && !reveal.gameObject.activeSelf);

		// BRZ holds all 3 of its blueprints, so it shows the build icon in place of Search.
		Assert.Equal("BluePrints 3/3", brz.BluePrintsLabel.text);
		Assert.Equal(Green, brz.ButtonBase.color);
		Assert.True(brz.BuildIcon.activeSelf && !brz.SearchButton.activeSelf);
		// Story selection builds nothing.
		brz.isSelection = true;
		ClickThrough(brz);
		Assert.False(story.activeSelf || Str("BRZ") == "Unlocked");
		brz.isSelection = false;
		// Building the BRZ also saves FirstRun as "Done", which the GTR build in the earlier test
		// did not.
		ClickThrough(brz);
		Assert.Equal("Unlocked", Str("BRZ"));
		Assert.Equal("Done", Str("FirstRun"));
	}

	[Fact]
	public void RevealPlaysEachShotWithFadesThenContinue () {
		Save("GTRBluePrints", 2);
		CarLocked gtr = Card("GTR", 1, 2);
		root.SetActive(true);
		ClickThrough(gtr);
		// Right after the build only the loader shows; it is gone by 2.7 s, when the first shot
		// starts.
		Assert.True(reveal.Loader.activeSelf);
		Assert.False(reveal.BlackFade.activeSelf || reveal.ContinueButton.activeSelf);
		Animation fade = reveal.BlackFade.GetComponent<Animation>();
		Host.Seconds(2.7f);
		Assert.False(reveal.Loader.activeSelf);
		// Each round lasts 2.7 s. The 2 s shot clip plays with the fade at speed 2, and from shot
		// 4 onward the Continue button shows. At 2 s shots 0 to 3 turn the fade speed to -2 while
		// the last keeps 2, and 0.7 s later the next shot is playing.
		for (int shot = 0; shot < 5; shot++) {
			Assert.True(cam.IsPlaying("Shot" + shot) && fade.IsPlaying("BlackFade"));
			Assert.Equal(2f, fade["BlackFade"].speed);
			Assert.Equal(shot == 4, reveal.ContinueButton.activeSelf);
			Host.Seconds(2f);
			// Each shot but the last fades out before the next.
			Assert.Equal(shot < 4 ? -2f : 2f, fade["BlackFade"].speed);
			Host.Seconds(0.7f);
		}
	}

	[Fact]
	public void PlayerCarShowsSavedLookAndStoresStockFirst () {
		// Every GTR part kind is saved at index 1, with paint 2 (Green) and matte body.
		foreach (string kind in Kinds)
			Save("GTR" + kind + "Index", 1);
		Save("GTRBodyPaintIndex", 2);
		Save("GTRBodyMatte", 1);
		root.SetActive(true);
		carManager.CarIndex = 1;
		carManager.ShowCar();
		CarCustomizationData gtr = Data(1);
		Assert.Equal(new[] { Green, Red }, new[] { gtr.BodyMaterial.color, gtr.RimMaterials[1].color });
		// Matte body paint should read _Reflection 0.01, and the rim material, with no rim save,
		// 0.3.
		Assert.Equal(new[] { 0.01f, 0.3f }, new[] { gtr.BodyMaterial.GetFloat("_Reflection"), gtr.RimMaterials[1].GetFloat("_Reflection") });
		Assert.All(AllParts(gtr), parts => Assert.Equal(1, Shown(parts)));
		// BodyKit index 1 moves the body to kit 1's BodyPos.
		Assert.Equal(new Vector3(0, 1, 0), gtr.Body.localPosition);

		// BRZ has nothing saved. Showing it gives stock Blue and part 0 everywhere. It also stores
		// the defaults: BodyPaintIndex 1, matte and rim values 0, part 0 of each kind unlocked, an
		// index key per kind and HasBodyKit "No".
		carManager.CarIndex = 0;
		carManager.ShowCar();
		CarCustomizationData brz = Data(0);
		Assert.Equal(Blue, brz.BodyMaterial.color);
		Assert.All(AllParts(brz), parts => Assert.Equal(0, Shown(parts)));
		Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { "BodyPaintIndex", "BodyMatte", "RimPaintIndex", "RimMatte" }.Select(k => Saved("BRZ" + k)));
		Assert.All(Kinds, kind => Assert.True(Str("BRZ" + kind + 0) == "Unlocked" && PlayerPrefs.HasKey("BRZ" + kind + "Index")));
		Assert.Equal("No", Str("BRZHasBodyKit"));
	}

	[Fact]
	public void EnemyCarTakesRandomLookAndWritesNothing () {
		root.SetActive(true);
		Data(1).isEnemy = true;
		carManager.CarIndex = 1;
		carManager.ShowCar();
		// An enemy car still shows exactly one part per kind and a body colour drawn from its own
		// palette, but writes no index keys.
		Assert.All(AllParts(Data(1)), parts => Assert.InRange(Shown(parts), 0, 1));
		Assert.Contains(Data(1).BodyMaterial.color, Data(1).Colors);
		Assert.All(Kinds, kind => Assert.False(PlayerPrefs.HasKey("GTR" + kind + "Index")));
	}

	/// <summary>
	/// Copying isRim from the Apply button keeps the swatch and its Apply acting on the same
	/// material.
	/// </summary>
	ShowPaint Swatch (GameObject palette, int color, bool matte, ApplyPaint apply) {
		ShowPaint swatch = Make("Swatch", palette).AddComponent<ShowPaint>();
		swatch.myColorIndex = color;
		swatch.isMatte = matte;
		swatch.isRim = apply.isRim;
		swatch.carManager = carManager;
		swatch.ApplyButton = apply.gameObject;
		swatch.myLabel = Label("Label", swatch.gameObject);
		swatch.Ribbon = Sprite("Ribbon", swatch.gameObject);
		return swatch;
	}

	ApplyPaint ApplyButton (GameObject palette, bool rim) {
		// Apply starts hidden; it should appear only while a swatch other than the applied one is
		// previewed.
		ApplyPaint apply = Make("Apply", palette, false).AddComponent<ApplyPaint>();
		apply.carManager = carManager;
		apply.isRim = rim;
		apply.ColorPalette = palette;
		return apply;
	}

	[Fact]
	public void PaintSwatchPreviewsAndApplySaves () {
		root.SetActive(true);
		// CarIndex is left at 0, so this shows the BRZ and stores its stock paint index 1 first.
		carManager.ShowCar();
		CarCustomizationData brz = Data(0);
		GameObject body = Make("Body Palette", root, false), rims = Make("Rim Palette", root, false);
		ApplyPaint apply = ApplyButton(body, false), applyRim = ApplyButton(rims, true);
		ShowPaint blue = Swatch(body, 1, false, apply), green = Swatch(body, 2, true, apply), rim = Swatch(rims, 2, true, applyRim);
		body.SetActive(true);
		// The first view paints the stock colour and marks its swatch as the applied one.
		Assert.Equal(Blue, brz.BodyMaterial.color);
		Assert.Equal("APPLIED OWNED", Texts(blue.myLabel, green.myLabel));
		// Clicking the swatch already applied leaves Apply hidden.
		Click(blue);
		Assert.False(apply.gameObject.activeSelf);
		// Previewing green repaints the body at once, but the saved index stays 1 until Apply is
		// clicked.
		Click(green);
		Assert.True(apply.gameObject.activeSelf);
		Assert.Equal(Green, brz.BodyMaterial.color);
		Assert.Equal(1, Saved("BRZBodyPaintIndex"));
		Click(apply);
		// Apply saves index 2 and matte 1, because the green swatch is the matte one.
		Assert.Equal(new[] { 2, 1 }, new[] { Saved("BRZBodyPaintIndex"), Saved("BRZBodyMatte") });
		// The palette shows anew: the applied swatch is marked and Apply goes.
		Assert.Equal("OWNED APPLIED", Texts(blue.myLabel, green.myLabel));
		Assert.False(apply.gameObject.activeSelf);

		rims.SetActive(true);
		// The rim swatch previews on RimMaterials[0], and its Apply saves RimPaintIndex and
		// RimMatte the same way.
		Click(rim);
		Assert.True(applyRim.gameObject.activeSelf);
		Assert.Equal(Green, brz.RimMaterials[0].color);
		Click(applyRim);
		Assert.Equal(new[] { 2, 1 }, new[] { Saved("BRZRimPaintIndex"), Saved("BRZRimMatte") });
	}

	class Shop { public string kind; public GameObject list, buy, apply; public UILabel[] tiles; }

	/// <summary>A kind's list: tile 0 (stock) and 1 (500 mod points), Purchase and Apply.</summary>
	Shop Mods<TShow, TBuy, TApply> (string kind)
		where TShow : Component, new() where TBuy : Component, new() where TApply : Component, new() {
		GameObject list = Make(kind, root, false), buy = Make("Buy", list, false), apply = Make("Apply", list, false);
		Set(buy.AddComponent<TBuy>(), "carManager", carManager);
		Set(apply.AddComponent<TApply>(), "carManager", carManager);
		UILabel[] tiles = new UILabel[2];
		for (int i = 0; i < 2; i++) {
			// Field names come from the kind, for example "RimIndex" and "RimPrice". Tile 0 costs
			// 0 and tile 1 costs 500, and each Show type must expose these as public fields. The
			// list is then registered on GTR's data only, as kind plus "ModsMenu".
			TShow tile = Make("Tile", list).AddComponent<TShow>();
			Set(tile, kind + "Index", i);
			Set(tile, kind + "Price", 500 * i);
			Set(tile, "carManager", carManager);
			Set(tile, "PurchaseButton", buy);
			Set(tile, "ApplyButton", apply);
			Set(tile, "myLabel", tiles[i] = tile.gameObject.AddComponent<UILabel>());
			Set(tile, "Ribbon", tile.gameObject.AddComponent<UISprite>());
		}
		Set(Data(1), kind + "ModsMenu", list);
		return new Shop { kind = kind, list = list, buy = buy, apply = apply, tiles = tiles };
	}

	/// <summary>
	/// Listed in the order of Kinds, so shops[i] lines up with AllParts(...)[i].
	/// </summary>
	Shop[] Shops () {
		return new[] {
			Mods<ShowRims, PurchaseRim, ApplyRim>("Rim"),
			Mods<ShowHood, PurchaseHood, ApplyHood>("Hood"),
			Mods<ShowHeadlight, PurchaseHeadlight, ApplyHeadlight>("Headlight"),
			Mods<ShowScoop, PurchaseScoop, ApplyScoop>("Scoop"),
			Mods<ShowSpoiler, PurchaseSpoiler, ApplySpoiler>("Spoiler"),
			Mods<ShowRoofSpoiler, PurchaseRSpoiler, ApplyRSpoiler>("RSpoiler"),
			Mods<ShowBodyKit, PurchaseBodyKit, ApplyBodyKit>("BodyKit") };
	}

	[Fact]
	public void PartsShopBuysWithModPointsAndApplies () {
		Shop[] shops = Shops();
		root.SetActive(true);
		carManager.CarIndex = 1;
		carManager.ShowCar();
		for (int i = 0; i < 7; i++) {
			Shop shop = shops[i];
			GameObject[] parts = AllParts(Data(1))[i];
			// 499 is one point short of tile 1's 500 price.
			Save("ModPoints", 499);
			shop.list.SetActive(true);
			Assert.Equal("APPLIED AVAILABLE", Texts(shop.tiles));
			// Clicking the applied stock tile shows neither Purchase nor Apply.
			Click(shop.tiles[0]);
			Assert.False(shop.buy.activeSelf || shop.apply.activeSelf);
			Click(shop.tiles[1]);
			Assert.True(shop.buy.activeSelf && !shop.apply.activeSelf && Shown(parts) == 1);
			// Buying short opens the error popup and hides the list. No points are spent, the part
			// stays "Locked" and the saved index stays 0.
			Click(shop.buy);
			Assert.True(errorPopUp.activeSelf && !shop.list.activeSelf && !purchasePopUp.activeSelf);
			Assert.Equal("Locked", Str("GTR" + shop.kind + 1));
			Assert.Equal(new[] { 499, 0 }, new[] { Saved("ModPoints"), Saved("GTR" + shop.kind + "Index") });
			Click(errorOk);
			Assert.True(shop.list.activeSelf && !errorPopUp.activeSelf);

			// Exactly 500 is enough: the part unlocks, index 1 is saved and the mod label drops to
			// 0.
			Save("ModPoints", 500);
			Click(shop.tiles[1]);
			Click(shop.buy);
			Assert.Equal("Unlocked", Str("GTR" + shop.kind + 1));
			Assert.Equal(1, Saved("GTR" + shop.kind + "Index"));
			Assert.Equal("0", credits.ModLabel.text);
			Assert.True(purchasePopUp.activeSelf && !shop.list.activeSelf);
			Click(purchaseOk);
			Assert.True(shop.list.activeSelf && !purchasePopUp.activeSelf);
			Assert.Equal("AVAILABLE APPLIED", Texts(shop.tiles));
			// Going back to the owned stock tile offers Apply rather than Purchase, and the
			// preview switches to part 0.
			Click(shop.tiles[0]);
			Assert.True(shop.apply.activeSelf && !shop.buy.activeSelf && Shown(parts) == 0);
			Click(shop.apply);
			Assert.Equal(0, Saved("GTR" + shop.kind + "Index"));
			Assert.Equal("APPLIED AVAILABLE", Texts(shop.tiles));
			// Hiding the list lets the next round's SetActive(true) enable it afresh.
			shop.list.SetActive(false);
		}
	}

	static readonly string[] Upgrade = { "Engine", "GearBox", "ECU", "Turbo", "Wheel", "Nitro" };

	/// <summary>
	/// Only "Wheel" breaks the pattern; its stars field is "WheelsStars".
	/// </summary>
	static string Pips (string kind) {
		return kind == "Wheel" ? "WheelsStars" : kind + "Stars";
	}

	/// <summary>The upgrades screen over the garage's cards, GTR built.</summary>
	UpgradesManager Upgrades () {
		// GTR counts as built, so its card and upgrades treat it as owned.
		PlayerPrefs.SetString("GTR", "Unlocked");
		GameObject main = Make("Upgrades", root, false);
		UpgradesManager um = main.AddComponent<UpgradesManager>();
		um.carManager = carManager;
		um.backButton = back;
		um.GarageCars = new[] { Card("BRZ", 0, 3).gameObject, Card("GTR", 1, 2).gameObject };
		foreach (string label in new[] { "NameLabel", "PRLabel", "SpeedLabel", "AccelLabel", "NitroLabel" })
			Set(um, label, Label(label, main));
		um.Stars = Sprites(main, 5);
		um.StarColor = Green;
		um.StockColor = Red;
		foreach (string kind in Upgrade) {
			// Two pip sprites per kind match the two upgrade levels; each kind also gets a hidden
			// Maxed marker.
			Set(um, Pips(kind), Sprites(main, 2));
			Set(um, kind + "Maxed", Make("Maxed", main, false));
		}
		um.PurchasePopUp = purchasePopUp;
		um.PurchaseContinue = purchaseOk.gameObject;
		um.Tiles = Make("Tiles", main);
		return um;
	}

	/// <summary>An upgrade's tile and the panel it opens.</summary>
	ShowTuning Tuning (UpgradesManager um, string kind) {
		GameObject go = Make(kind, um.gameObject, false);
		GetUpgradeData panel = go.AddComponent<GetUpgradeData>();
		// Sets the panel's flag for its own kind, such as "isEngine", so one component type serves
		// all six panels.
		Set(panel, "is" + kind, true);
		panel.upgradesManager = um;
		panel.selectCar = select;
		// One label stands in for all three stat fields of the panel.
		panel.SpeedLabel = panel.AccelLabel = panel.NitroLabel = Label("Stat", go);
		panel.AddLabel = Label("Add", go);
		panel.TokenLabel = Label("Tokens", go);
		panel.PurcahseToken = Label("Price", go);
		panel.ErrorPopUp = errorPopUp;
		panel.ErrorContinue = errorOk.gameObject;
		ShowTuning tile = Make(kind, um.Tiles).AddComponent<ShowTuning>();
		tile.TilesMain = um.Tiles;
		tile.myPopUp = go;
		tile.ButtonEffect = Effect(tile.gameObject);
		tile.backButton = back;
		// The tile's Maxed marker is the same object the manager holds for that kind.
		tile.Maxed = (GameObject)Get(um, kind + "Maxed");
		return tile;
	}

	[Fact]
	public void UpgradesCostOneTokenThenThreeUpToLevelTwo () {
		Save("SelectedIndex", 1);
		UpgradesManager um = Upgrades();
		ShowTuning[] tiles = Upgrade.Select(kind => Tuning(um, kind)).ToArray();
		root.SetActive(true);
		story.SetActive(true);
		carManager.CarIndex = 1;
		um.gameObject.SetActive(true);
		// Before any upgrade, GTR shows its display name, PR 101, top speed 200, zero acceleration
		// and zero nitro, with two of five stars green.
		Assert.Equal("My GTR 101 200 0 0", Texts(um.NameLabel, um.PRLabel, um.SpeedLabel, um.AccelLabel, um.NitroLabel));
		Assert.Equal(new[] { Green, Green, Red, Red, Red }, Colors(um.Stars));
		ClickThrough(tiles[0]);
		GetUpgradeData engine = tiles[0].myPopUp.GetComponent<GetUpgradeData>();
		Assert.Equal("1 YOU HAVE[01841DFF] 0 [-]AVAILABLE TOKENS", Texts(engine.PurcahseToken, engine.TokenLabel));
		// With no tokens, buying the first level at its price of 1 opens the error popup.
		engine.SendMessage("BuyUpgrade");
		// No tokens: the error popup, whose OK brings the panel back.
		Assert.True(errorPopUp.activeSelf);
		Click(errorOk);
		Assert.True(engine.gameObject.activeSelf && !errorPopUp.activeSelf);
		Assert.Equal(0, Saved("GTREngineLvl"));
		// Stats cycle by i % 3: Engine and Turbo raise speed, GearBox and Wheel acceleration, ECU
		// and Nitro nitro. GearBox saves under "GTRGearLvl".
		for (int i = 0; i < 6; i++) {
			GetUpgradeData panel = tiles[i].myPopUp.GetComponent<GetUpgradeData>();
			UILabel stat = new[] { um.SpeedLabel, um.AccelLabel, um.NitroLabel }[i % 3];
			string level = "GTR" + (i == 1 ? "Gear" : Upgrade[i]) + "Lvl";
			// Four tokens pay exactly for both levels, 1 then 3.
			Save("Token", 4);
			ClickThrough(tiles[i]);
			for (int lvl = 1; lvl <= 2; lvl++) {
				int before = int.Parse(stat.text), pr = Saved("GTRCarPR");
				Assert.Equal(lvl == 1 ? "1" : "3", panel.PurcahseToken.text);
				panel.SendMessage("BuyUpgrade");
				// The AddLabel text past its first two characters parses to the amount the stat
				// label rises.
				Assert.Equal(before + int.Parse(panel.AddLabel.text.Substring(2)), int.Parse(stat.text));
				// Tokens fall 4 to 3 to 0 as levels 1 and 2 are bought.
				Assert.Equal(lvl + (lvl == 1 ? " 3" : " 0"), Saved(level) + " " + credits.TokenLabel.text);
				// Each level raises the saved PR by 4 to 14, and both PR labels follow it.
				Assert.InRange(Saved("GTRCarPR") - pr, 4, 14);
				Assert.Equal(Saved("GTRCarPR") + " " + Saved("GTRCarPR"), Texts(um.PRLabel, select.PRLabel));
				Assert.Equal(Green, ((GameObject[])Get(um, Pips(Upgrade[i])))[lvl - 1].GetComponent<UISprite>().color);
				Assert.Equal(lvl == 2, tiles[i].Maxed.activeSelf);
				// Closing the purchase popup and clicking the tile again re-opens the panel,
				// except once the kind is maxed.
				Click(purchaseOk);
				ClickThrough(tiles[i]);
			}
			// Maxed: the tile opens nothing.
			Assert.False(panel.gameObject.activeSelf);
		}
		// After all twelve upgrades the car is saved at five stars and every star turns green.
		Assert.Equal(5, Saved("GTRCarStars"));
		Assert.All(Colors(um.Stars), star => Assert.Equal(Green, star));
	}

	/// <summary>A first run's back button waits for the BRZ; then each press undoes a step.</summary>
	[Fact]
	public void BackUndoesEachStepBackToTheMainMenu () {
		// Main menu, colour screen, its button group and body palette start hidden, matching a
		// fresh scene.
		GameObject main = Make("Main Menu", root, false), colors = Make("Colors", root, false);
		GameObject buttons = Make("Color Buttons", colors), palette = Make("Body Palette", colors, false);
		main.AddComponent<Animation>().AddClip("MenuIn", 1f);
		main.AddComponent<AnimSpeed>().AnimName = "MenuIn";
		MenuManager menus = Make("Menus", root).AddComponent<MenuManager>();
		menus.backButton = back;
		// Back and the menu manager share the same screen objects, so back can reverse whatever
		// the buttons opened.
		menus.MainMenu = back.MainMenu = main;
		menus.GarageMenu = back.GarageMenu = garage;
		menus.WelcomeScreen = Make("Welcome", root);
		menus.ButtonEffect = Effect(root);
		ShowGarage toGarage = Make("Garage Button", main).AddComponent<ShowGarage>();
		toGarage.MyMenu = main;
		toGarage.NextMenu = garage;
		toGarage.backButton = back;
		toGarage.carSelect = select;
		ShowColors paint = Make("Paint Button", customization).AddComponent<ShowColors>();
		paint.CustomizationMain = back.CustomizationMain = customization;
		paint.ColorsMain = back.ColorsMain = colors;
		ShowColorPalette body = Make("Body Button", buttons).AddComponent<ShowColorPalette>();
		body.ColorPalette = back.BodyPalette = palette;
		body.ColorButtons = back.ColorButtons = buttons;
		toGarage.ButtonEffect = paint.ButtonEffect = body.ButtonEffect = Effect(root);
		paint.backButton = body.backButton = back;
		back.CarsMain = carsMain;
		back.carManager = carManager;
		CarLocked brz = Card("BRZ", 0, 3);
		garage.SetActive(false);
		root.SetActive(true);
		// Opens the garage by message, then waits out the 0.2 s button effect.
		menus.SendMessage("ShowGarage");
		Host.Seconds(0.2f);
		// Per the method's summary, back does not leave the garage here yet: the state stays
		// atGarage.
		Click(back);
		Assert.True(garage.activeSelf && !main.activeSelf && back.state == myState.atGarage);
		ClickThrough(brz);
		reveal.gameObject.SetActive(false);
		// Back from customization returns to the car list and reverses CamToCar with speed -1.
		Click(back);
		Assert.True(carsMain.activeSelf && back.state == myState.atGarage && cam["CamToCar"].speed == -1f);
		// A second back reaches the main menu.
		Click(back);
		Assert.True(main.activeSelf && !garage.activeSelf && back.state == myState.atMain);

		ClickThrough(toGarage);
		ClickThrough(brz);
		ClickThrough(paint);
		ApplyPaint apply = ApplyButton(palette, false);
		ShowPaint blue = Swatch(palette, 1, false, apply), green = Swatch(palette, 2, true, apply);
		ClickThrough(body);
		Assert.True(palette.activeSelf && !buttons.activeSelf && back.state == myState.atBodyPaint);
		// An unapplied preview goes with the palette: the car shows its saved paint again.
		Click(green);
		Click(back);
		ClickThrough(body);
		Assert.Equal((Blue, "APPLIED OWNED"), (Data(0).BodyMaterial.color, Texts(blue.myLabel, green.myLabel)));
		Click(back);
		Assert.True(buttons.activeSelf && !palette.activeSelf && back.state == myState.atColorType);
		// Back from the palette plays CamToBodyPaint in reverse from its end, normalized time 1.
		Assert.True(cam.IsPlaying("CamToBodyPaint") && cam["CamToBodyPaint"].speed == -1f && cam["CamToBodyPaint"].normalizedTime == 1f);
		Click(back);
		Assert.True(customization.activeSelf && !colors.activeSelf && back.state == myState.atCustomizationMain);
		// Leaving customization for the garage plays MenuIn backwards; returning to the main menu
		// resets it to forward speed 1.
		Click(back);
		Assert.True(garage.activeSelf && !customization.activeSelf && back.state == myState.atGarage);
		Assert.Equal(-1f, main.GetComponent<Animation>()["MenuIn"].speed);
		Click(back);
		Assert.True(main.activeSelf && !garage.activeSelf && back.state == myState.atMain);
		Assert.Equal(1f, main.GetComponent<Animation>()["MenuIn"].speed);
	}

	[Fact]
	public void ReopenedUpgradesShowAndBuildOnTheSavedStats () {
		// Four tokens cover the two engine levels bought below, 1 then 3.
		Save("Token", 4);
		UpgradesManager um = Upgrades();
		ShowTuning engine = Tuning(um, "Engine");
		GetUpgradeData panel = engine.myPopUp.GetComponent<GetUpgradeData>();
		ShowUpgrades open = Make("Upgrades Button", customization).AddComponent<ShowUpgrades>();
		open.CustomizationMain = back.CustomizationMain = customization;
		open.UpgradesMain = back.UpgradesMain = um.gameObject;
		open.ButtonEffect = Effect(customization);
		open.backButton = back;
		back.carManager = carManager;
		carManager.CarIndex = 1;
		root.SetActive(true);
		customization.SetActive(true);
		ClickThrough(open);
		// Each round buys an engine level and leaves for customization. Reopening the upgrades
		// shows the saved top speed and PR, not the first screen's values.
		for (int i = 0; i < 2; i++) {
			int speed = Saved("GTRTopSpeed");
			ClickThrough(engine);
			panel.SendMessage("BuyUpgrade");
			Assert.Equal(speed + int.Parse(panel.AddLabel.text.Substring(2)), Saved("GTRTopSpeed"));
			Click(purchaseOk);
			Click(back);
			Assert.True(customization.activeSelf && !um.gameObject.activeSelf && back.state == myState.atCustomizationMain);
			ClickThrough(open);
			Assert.Equal(Saved("GTRTopSpeed") + " " + Saved("GTRCarPR"), Texts(um.SpeedLabel, um.PRLabel));
		}
	}
}
