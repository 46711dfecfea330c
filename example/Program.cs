using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game with its first scene, waits for the welcome screen, clicks the welcome race and
/// steps on through Loading until the race scene is the active one, printing what shows on the way.
/// </summary>
public static class Program {

	public static int Main () {
		Host.Reset();
		SceneManager.sceneLoaded += (scene, mode) => {
			Console.WriteLine("Scene: " + scene.name);
			Scenes.LayOut(scene.name);
		};
		SceneManager.LoadScene("Splash");
		Host.Frame();
		float start = Time.time;

		string[] screens = { "Company Logo", "Game Logo", "Welcome Screen" };
		int shown = 0;
		while (shown < screens.Length && Time.time - start < 10f) {
			if (GameObject.Find(screens[shown]) != null) {
				Console.WriteLine(string.Format("{0:0.00} s: {1} shows", Time.time - start, screens[shown]));
				shown++;
			} else
				Host.Frame();
		}
		if (shown < screens.Length)
			return 1;

		Console.WriteLine("Click: Welcome Race Button");
		UICamera.Click(GameObject.Find("Welcome Race Button"));
		Console.WriteLine("Race: " + GameManager.RaceTitle + " / " + GameManager.RaceDetail);
		for (int i = 0; i < 500 && SceneManager.GetActiveScene().name != "DayTrack"; i++)
			Host.Frame();
		return SceneManager.GetActiveScene().name == "DayTrack" ? 0 : 1;
	}
}
