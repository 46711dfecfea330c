using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 5 to 11 on the objects the Garage scene holds: credits, car cards, the car's look, paint,
/// parts, upgrades and the car reveal. Two cars, BRZ and GTR, each with two of every part.
/// </summary>
public class GarageTests : GameTest {

	static readonly Color Red = new Color(1, 0, 0), Blue = new Color(0, 0, 1), Green = new Color(0, 1, 0);
	readonly GameObject root, purchasePopUp, errorPopUp;
	readonly PopupOkay purchaseOk, errorOk;
	readonly CreditManager credits;
	readonly BackButton back;
	readonly CarManager carManager;
	readonly GameObject garage, carsMain, customization, story;
	readonly SelectCar select;
	readonly CarReveal reveal;
	readonly Animation cam;

	/// <summary>The garage under an inactive root: credits, back button, the purchase and error
	/// popups with their OK buttons, the car manager with both cars, the garage's car list, the
	/// customization and story menus (with the story's SelectCar) and the new-car reveal.</summary>
	public GarageTests () {
		cam = MainCamera();
		root = Make("Garage", null, false);
		credits = Make("CreditManager", root).AddComponent<CreditManager>();
		credits.MoneyLabel = Label("Money", root);
		credits.GoldLabel = Label("Gold", root);
		credits.ModLabel = Label("Mod Points", root);
		credits.TokenLabel = Label("Tokens", root);
		back = Make("Back", root).AddComponent<BackButton>();
		purchaseOk = PopUp(out purchasePopUp);
		errorOk = PopUp(out errorPopUp);
		carManager = Make("Car Manager", root).AddComponent<CarManager>();
		carManager.CarNames = new[] { "BRZ", "GTR" };
		carManager.Cars = new[] { Car("BRZ"), Car("GTR") };
		garage = Make("Garage Main", root);
		carsMain = Make("Cars Main", garage);
		customization = Make("Customization Main", root, false);
		story = Make("Story Main", root, false);
		select = Make("Select Car", story).AddComponent<SelectCar>();
		select.CarName = carManager.CarNames;
		select.DisplayName = new[] { "My BRZ", "My GTR" };
		select.NameLabel = Label("Name", story);
		select.PRLabel = Label("PR", story);
		reveal = Make("New Car", root, false).AddComponent<CarReveal>();
		reveal.carManager = carManager;
		reveal.CamAnims = new[] { "Shot0", "Shot1", "Shot2", "Shot3", "Shot4" };
		foreach (string shot in reveal.CamAnims)
			cam.AddClip(shot, 2f);
		reveal.BlackFade = Make("Black Fade", reveal.gameObject);
		reveal.BlackFade.AddComponent<Animation>().AddClip("BlackFade", 1f);
		reveal.FadeSpeed = 2;
		reveal.Loader = Make("Loader", reveal.gameObject);
		reveal.ContinueButton = Make("Continue", reveal.gameObject);
	}

	PopupOkay PopUp (out GameObject popUp) {
		popUp = Make("PopUp", root, false);
		GameObject ok = Make("Ok", popUp);
		ok.AddComponent<CloseButton>().myMain = popUp;
		return ok.AddComponent<PopupOkay>();
	}

	/// <summary>A car with three colours (stock 1), two rims, two of each part and two kits.</summary>
	GameObject Car (string name) {
		GameObject go = Make(name, carManager.gameObject, false);
		CarCustomizationData car = go.AddComponent<CarCustomizationData>();
		car.CarName = name;
		car.DisplayName = "My " + name;
		car.Colors = new[] { Red, Blue, Green };
		car.StockColorIndex = 1;
		car.BodyMaterial = new Material();
		car.RimMaterials = new[] { new Material(), new Material() };
		car.FL_Rims = Parts(go);
		car.FR_Rims = Parts(go);
		car.BL_Rims = Parts(go);
		car.BR_Rims = Parts(go);
		car.Headlights = Parts(go);
		car.Scoops = Parts(go);
		car.RSpoilers = Parts(go);
		car.Spoilers = Parts(go);
		car.Hoods = Parts(go);
		car.FrontBumpers = Parts(go);
		car.Exhausts = Parts(go);
		car.RearBumpers = car.SideSkirts = car.WheelArchs = new GameObject[0];
		car.HaveRoofScoop = car.HasRSpoiler = true;
		car.Body = Make("Body", go).transform;
		car.WheelTransforms = Enumerable.Range(0, 4).Select(i => Make("Wheel", go).transform).ToArray();
		car.KitSetup = Enumerable.Range(0, 2).Select(i => new BodyKits {
			Kits = new[] { car.FrontBumpers[i], car.Exhausts[i] }, BodyPos = new Vector3(0, i, 0), RimPos = new Vector3[4] }).ToArray();
		car.PurchasePopUp = purchasePopUp;
		car.PurchaseContinue = purchaseOk.gameObject;
		car.ErrorPopUp = errorPopUp;
		car.ErrorContinue = errorOk.gameObject;
		return go;
	}

	static GameObject[] Parts (GameObject car) {
		return new[] { Make("Part", car), Make("Part", car) };
	}

	CarCustomizationData Data (int car) {
		return carManager.Cars[car].GetComponent<CarCustomizationData>();
	}

	// ---- Paint ----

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
		ApplyPaint apply = Make("Apply", palette, false).AddComponent<ApplyPaint>();
		apply.carManager = carManager;
		apply.isRim = rim;
		return apply;
	}

	[Fact]
	public void PaintSwatchPreviewsAColourAndApplySavesItAndItsFinish () {
		root.SetActive(true);
		carManager.ShowCar();
		CarCustomizationData brz = Data(0);
		GameObject body = Make("Body Palette", root, false), rims = Make("Rim Palette", root, false);
		ApplyPaint apply = ApplyButton(body, false), applyRim = ApplyButton(rims, true);
		ShowPaint blue = Swatch(body, 1, false, apply), green = Swatch(body, 2, true, apply), rim = Swatch(rims, 2, true, applyRim);
		body.SetActive(true);
		// The first view paints the stock colour and marks its swatch as the applied one.
		Assert.Equal(Blue, brz.BodyMaterial.color);
		Assert.Equal(new[] { "APPLIED", "OWNED" }, new[] { blue.myLabel.text, green.myLabel.text });
		Click(blue);
		Assert.False(apply.gameObject.activeSelf);
		Click(green);
		Assert.True(apply.gameObject.activeSelf);
		Assert.Equal(Green, brz.BodyMaterial.color);
		Assert.Equal(0.01f, brz.BodyMaterial.GetFloat("_Reflection"));
		Assert.Equal(1, PlayerPrefs.GetInt("BRZBodyPaintIndex"));
		Click(apply);
		Assert.Equal(2, PlayerPrefs.GetInt("BRZBodyPaintIndex"));
		Assert.Equal(1, PlayerPrefs.GetInt("BRZBodyMatte"));
		body.SetActive(false);
		body.SetActive(true);
		Assert.Equal(new[] { "OWNED", "APPLIED" }, new[] { blue.myLabel.text, green.myLabel.text });

		rims.SetActive(true);
		Click(rim);
		Assert.True(applyRim.gameObject.activeSelf);
		Assert.Equal(Green, brz.RimMaterials[0].color);
		Click(applyRim);
		Assert.Equal(2, PlayerPrefs.GetInt("BRZRimPaintIndex"));
		Assert.Equal(1, PlayerPrefs.GetInt("BRZRimMatte"));
		Assert.Equal(2, PlayerPrefs.GetInt("BRZBodyPaintIndex"));
	}

	// ---- The car's look ----

	static readonly string[] Kinds = { "Rim", "Hood", "Headlight", "Scoop", "Spoiler", "RSpoiler", "BodyKit" };

	static GameObject[][] AllParts (CarCustomizationData c) {
		return new[] { c.FL_Rims, c.FR_Rims, c.BL_Rims, c.BR_Rims, c.Hoods, c.Headlights, c.Scoops, c.Spoilers, c.RSpoilers, c.FrontBumpers, c.Exhausts };
	}

	/// <summary>The index of the one part shown, or -1 when not exactly one shows.</summary>
	static int Shown (GameObject[] parts) {
		return parts.Count(p => p.activeSelf) == 1 ? Array.FindIndex(parts, p => p.activeSelf) : -1;
	}

	[Fact]
	public void PlayerCarShowsItsSavedLookAndStoresTheStockOneOnFirstView () {
		foreach (string kind in Kinds)
			PlayerPrefs.SetInt("GTR" + kind + "Index", 1);
		PlayerPrefs.SetInt("GTRBodyPaintIndex", 2);
		PlayerPrefs.SetInt("GTRBodyMatte", 1);
		PlayerPrefs.SetInt("GTRRimMatte", 0);
		root.SetActive(true);
		carManager.CarIndex = 1;
		carManager.ShowCar();
		CarCustomizationData gtr = Data(1);
		Assert.Equal(Green, gtr.BodyMaterial.color);
		Assert.Equal(0.01f, gtr.BodyMaterial.GetFloat("_Reflection"));
		Assert.Equal(Red, gtr.RimMaterials[1].color);
		Assert.Equal(0.3f, gtr.RimMaterials[1].GetFloat("_Reflection"));
		Assert.All(AllParts(gtr), parts => Assert.Equal(1, Shown(parts)));
		Assert.Equal(new Vector3(0, 1, 0), gtr.Body.localPosition);

		carManager.CarIndex = 0;
		carManager.ShowCar();
		CarCustomizationData brz = Data(0);
		Assert.False(carManager.Cars[1].activeSelf);
		Assert.Equal(Blue, brz.BodyMaterial.color);
		Assert.All(AllParts(brz), parts => Assert.Equal(0, Shown(parts)));
		Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { "BodyPaintIndex", "BodyMatte", "RimPaintIndex", "RimMatte" }.Select(k => PlayerPrefs.GetInt("BRZ" + k)));
		Assert.All(Kinds, kind => Assert.Equal("Unlocked", PlayerPrefs.GetString("BRZ" + kind + 0)));
		Assert.All(Kinds, kind => Assert.True(PlayerPrefs.HasKey("BRZ" + kind + "Index")));
		Assert.Equal("No", PlayerPrefs.GetString("BRZHasBodyKit"));
	}

	[Fact]
	public void EnemyCarTakesARandomLookAndWritesNothing () {
		root.SetActive(true);
		Data(1).isEnemy = true;
		carManager.CarIndex = 1;
		carManager.ShowCar();
		CarCustomizationData gtr = Data(1);
		Assert.All(AllParts(gtr), parts => Assert.InRange(Shown(parts), 0, 1));
		Assert.Contains(gtr.BodyMaterial.color, gtr.Colors);
		Assert.All(Kinds, kind => Assert.False(PlayerPrefs.HasKey("GTR" + kind + "Index")));
		Assert.False(PlayerPrefs.HasKey("GTRBodyPaintIndex"));
	}

	// ---- Car cards and the reveal ----

	static GameObject[] Sprites (GameObject parent, int count) {
		return Enumerable.Range(0, count).Select(i => Sprite("Sprite", parent).gameObject).ToArray();
	}

	static Color[] Colors (GameObject[] sprites) {
		return sprites.Select(s => s.GetComponent<UISprite>().color).ToArray();
	}

	/// <summary>A card in the garage's car list: PR 100 + index, speed 200, accel 50, nitro 40, two
	/// of five stars; locked colours red, found green, built blue.</summary>
	CarLocked Card (string name, int index, int total) {
		GameObject go = Make(name + " Card", carsMain, false);
		CarLocked card = go.AddComponent<CarLocked>();
		card.CarName = name;
		card.CarIndex = index;
		card.TotalBluePrints = total;
		card.CarPR = 100 + index;
		card.CarTopSpeed = 200;
		card.CarAccel = 50;
		card.CarNitro = 40;
		card.CarStars = 2;
		card.BluePrintsLabel = Label("BluePrints", go);
		card.CarLabel = Label("Name", go);
		card.CarIcon = Sprite("Icon", go);
		card.ButtonBase = Sprite("Base", go);
		card.SearchButton = Make("Search", go);
		card.BuildIcon = Make("Build", go, false);
		card.PR_Base = Make("PR", go);
		card.CarPR_Label = Label("PR", card.PR_Base);
		card.CarStarsSprites = Sprites(go, 5);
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
	public void BuildableCardBuildsItsCarAndABuiltCardOpensCustomization () {
		PlayerPrefs.SetString("BRZ", "Unlocked");
		PlayerPrefs.SetInt("GTRBluePrints", 2);
		CarLocked brz = Card("BRZ", 0, 3), gtr = Card("GTR", 1, 2);
		back.Clickable = false;
		root.SetActive(true);
		Assert.True(gtr.BuildIcon.activeSelf);
		ClickThrough(gtr);
		Assert.Equal("Unlocked", PlayerPrefs.GetString("GTR"));
		Assert.True(back.Clickable);
		Assert.Equal(myState.atCustomizationMain, back.state);
		Assert.False(carsMain.activeSelf);
		Assert.False(gtr.BuildIcon.activeSelf);
		// The reveal shows the new car.
		Assert.True(reveal.gameObject.activeSelf);
		Assert.True(carManager.Cars[1].activeSelf);
		Assert.False(carManager.Cars[0].activeSelf);
		Assert.False(PlayerPrefs.HasKey("FirstRun"));
		Assert.False(PlayerPrefs.HasKey("GTRCarPR"));

		reveal.gameObject.SetActive(false);
		carsMain.SetActive(true);
		Assert.Equal(101, PlayerPrefs.GetInt("GTRCarPR"));
		Assert.Equal(200, PlayerPrefs.GetInt("GTRTopSpeed"));
		Assert.Equal("101", gtr.CarPR_Label.text);
		Assert.Equal(Blue, gtr.ButtonBase.color);
		Assert.Equal(new[] { Green, Green, Color.white, Color.white, Color.white }, Colors(gtr.CarStarsSprites));
		ClickThrough(brz);
		Assert.True(customization.activeSelf);
		Assert.False(garage.activeSelf);
		Assert.True(carManager.Cars[0].activeSelf);
		Assert.False(carManager.Cars[1].activeSelf);
		Assert.True(cam.IsPlaying("CamToCar"));
	}
}
