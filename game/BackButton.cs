using UnityEngine;

/// <summary>
/// Where the player is in the garage menus; Clickable is false while a first run must not go back.
/// A press undoes the step that set the state: the menu it opened hides, the one it hid or
/// animated out comes back, its camera move plays backward and the state becomes the one before.
/// Leaving a palette or parts list unapplied shows the car anew, so it reads its saved look.
/// </summary>
[System.Serializable]
public class BackButton : MonoBehaviour {
	public myState state;
	public bool Clickable = true;
	public bool FromStory;

	public GameObject MainMenu;
	public GameObject StoryMenu;
	public GameObject GarageMenu;
	public GameObject CarsMain;
	public GameObject SettingsMenu;
	public GameObject BlackMarketMain;
	public GameObject SelectionMain;
	public SelectCar carSelect;
	public GameObject CustomizationMain;
	public GameObject ColorsMain;
	public GameObject ColorButtons;
	public GameObject RimPalette;
	public GameObject BodyPalette;
	public GameObject CustomizationSub;
	public GameObject[] CarModsMenu;
	public CarManager carManager;
	public GameObject UpgradesMain;
	public GameObject UpgradeTiles;
	public GameObject[] UpgradePopUps;
	public BlackMarketManager blackMarketManager;

	public void OnClick () {
		if (!Clickable)
			return;
		switch (state) {
		case myState.atGarage: Return(GarageMenu, MainMenu, myState.atMain); break;
		case myState.atStory: Return(StoryMenu, MainMenu, myState.atMain); break;
		case myState.atSettings: Return(SettingsMenu, MainMenu, myState.atMain); break;
		case myState.atBlackMarketMain: Return(BlackMarketMain, MainMenu, myState.atMain); break;
		case myState.atGarageFromStory: Return(GarageMenu, StoryMenu, myState.atStory); carSelect.isClickable = true; break;
		case myState.atCarSelection: Return(SelectionMain, StoryMenu, myState.atStory); carSelect.isClickable = true; break;
		case myState.atCustomizationMain:
			Return(CustomizationMain, GarageMenu, FromStory ? myState.atGarageFromStory : myState.atGarage);
			CarsMain.SetActive(true);
			Reverse("CamToCar");
			break;
		case myState.atColorType: Return(ColorsMain, CustomizationMain, myState.atCustomizationMain); Reverse("CamToPaint"); break;
		case myState.atCustomizationSub:
			CarModsMenu[carManager.CarIndex].SetActive(false);
			Return(CustomizationSub, CustomizationMain, myState.atCustomizationMain);
			Reverse("CamToMods");
			break;
		case myState.atUpgrades: Return(UpgradesMain, CustomizationMain, myState.atCustomizationMain); Reverse("CamToUpgrades"); break;
		case myState.atRimPaint: Return(RimPalette, ColorButtons, myState.atColorType); Reverse("CamToRimPaint"); carManager.ShowCar(); break;
		case myState.atBodyPaint: Return(BodyPalette, ColorButtons, myState.atColorType); Reverse("CamToBodyPaint"); carManager.ShowCar(); break;
		case myState.atRimMods: Mods(Car().RimModsMenu, "CamToRimMods"); break;
		case myState.atHoodMods: Mods(Car().HoodModsMenu, "CamToHoodMods"); break;
		case myState.atHeadlightMods: Mods(Car().HeadlightModsMenu, "CamToHeadlightMods"); break;
		case myState.atScoopMods: Mods(Car().ScoopModsMenu, "CamToScoopMods"); break;
		case myState.atSpoilerMods: Mods(Car().SpoilerModsMenu, "CamToSpoilerMods"); break;
		case myState.atRSpoilerMods: Mods(Car().RSpoilerModsMenu, "CamToRSpoilerMods"); break;
		case myState.atBodyKitMods: Mods(Car().BodyKitModsMenu, "CamToBodyKitMods"); break;
		case myState.atUpgradesSub:
			for (int i = 0; i < UpgradePopUps.Length; i++)
				UpgradePopUps[i].SetActive(false);
			UpgradeTiles.SetActive(true);
			state = myState.atUpgrades;
			break;
		case myState.atBlackMarketSub: Return(blackMarketManager.gameObject, BlackMarketMain, myState.atBlackMarketMain); break;
		// The crate view shown anew hides the flipped cards and shows its crate.
		case myState.atFlip: Return(blackMarketManager.gameObject, blackMarketManager.gameObject, myState.atBlackMarketSub); break;
		}
	}

	// Hides the menu that was opened and shows the one before it anew, so a menu that was
	// animated out plays its clip forward again.
	void Return (GameObject opened, GameObject before, myState beforeState) {
		opened.SetActive(false);
		before.SetActive(false);
		before.SetActive(true);
		state = beforeState;
	}

	// The current car's customization, which holds its parts lists.
	CarCustomizationData Car () {
		return carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>();
	}

	void Mods (GameObject list, string clip) {
		Return(list, CarModsMenu[carManager.CarIndex], myState.atCustomizationSub);
		Reverse(clip);
		carManager.ShowCar();
	}

	// Plays a camera move backward from its end.
	void Reverse (string clip) {
		Camera.main.GetComponent<Animation>()[clip].normalizedTime = 1f;
		Camera.main.GetComponent<Animation>()[clip].speed = -1f;
		Camera.main.GetComponent<Animation>().Play(clip);
	}
}
