/*
 * Checks the start-up flow by loading the Splash scene, laying it out on each load and stepping
 * simulated time. One test times the swap from logo to welcome screen. The other counts repeated
 * launches and follows the disclaimer's Continue button through Loading to Garage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest {

	[Fact]
	public void SplashSceneShowsTheWelcomeScreenAfterSixSeconds () {
		SceneManager.sceneLoaded += (scene, mode) => Scenes.LayOut(scene.name);
		SceneManager.LoadScene("Splash");
		Host.Frame();

		// 5.98 s in, the logo must still show, and the next frame must cross the six-second
		// switch.
		Host.Seconds(5.98f);
		Assert.Null(GameObject.Find("Welcome Screen"));
		Assert.NotNull(GameObject.Find("Game Logo"));
		Host.Frame();
		Assert.NotNull(GameObject.Find("Welcome Screen"));
		Assert.Null(GameObject.Find("Game Logo"));
	}

	[Fact]
	public void LaterLaunchesCountAndTheDisclaimerGoesThroughLoadingToTheGarage () {
		SceneManager.sceneLoaded += (scene, mode) => Scenes.LayOut(scene.name);
		Application.platform = RuntimePlatform.Android;
		for (int launch = 0; launch < 3; launch++) {
			SceneManager.LoadScene("Splash");
			Host.Frames(2);
			// The saved count reads 0 after the first launch and rises by one with each later one.
			Assert.Equal(launch, PlayerPrefs.GetInt("GameStarted"));
		}
		PlayerPrefs.SetString("Welcome", "Done");
		Host.Seconds(6f);

		UICamera.Click(GameObject.Find("Continue Button"));
		Host.Frame();
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);
		Host.Frame();
		Assert.Equal("Garage", SceneManager.GetActiveScene().name);
		Assert.Empty(Host.Log);
	}
}
