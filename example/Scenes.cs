using UnityEngine;

/// <summary>
/// Plays the host's part for the scenes the start goes through: on a scene load it lays out that
/// scene's objects with the game's own components, wired as the inspector would, then activates them.
/// </summary>
public static class Scenes {

	public static void LayOut (string scene) {
		if (scene == "Splash")
			Splash();
		else if (scene == "Loading")
			Loading();
	}

	static GameObject Make (string name, GameObject parent) {
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static void Splash () {
		GameObject root = Make("Splash", null);
		root.SetActive(false);
		GameObject ad = Make("Interstitial Ad", null);
		ad.AddComponent<AdManager>();

		Splash splash = root.AddComponent<Splash>();
		splash.InterstitialAd = ad;
		splash.CompanyLogo = Make("Company Logo", root);
		splash.GameLogo = Make("Game Logo", root);
		splash.Disclaimer = Make("Disclaimer", root);
		splash.WelcomeScreen = Make("Welcome Screen", root);
		splash.GameLogo.SetActive(false);
		splash.Disclaimer.SetActive(false);
		splash.WelcomeScreen.SetActive(false);

		GameObject welcomeRace = Make("Welcome Race Button", splash.WelcomeScreen);
		welcomeRace.AddComponent<BoxCollider>();
		GameObject effect = Make("Button Effect", welcomeRace);
		effect.AddComponent<Animation>().AddClip("ButtonEffect", 0.6f);
		effect.SetActive(false);
		welcomeRace.AddComponent<WelcomeMission>().ButtonEffect = effect;

		GameObject toGarage = Make("Continue Button", splash.Disclaimer);
		toGarage.AddComponent<BoxCollider>();
		msgToParent message = toGarage.AddComponent<msgToParent>();
		message.Parent = root;
		message.msg = "LoadGarage";

		root.SetActive(true);
	}

	static void Loading () {
		GameObject root = Make("Loading", null);
		root.SetActive(false);
		root.AddComponent<LoadLevel>();
		root.SetActive(true);
	}
}
