using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest {

	[Fact]
	public void SplashSceneShowsTheWelcomeScreenAfterSixSeconds () {
		SceneManager.sceneLoaded += (scene, mode) => Scenes.LayOut(scene.name);
		SceneManager.LoadScene("Splash");
		Host.Frame();

		Host.Seconds(5.98f);
		Assert.Null(GameObject.Find("Welcome Screen"));
		Assert.NotNull(GameObject.Find("Game Logo"));
		Host.Frame();
		Assert.NotNull(GameObject.Find("Welcome Screen"));
		Assert.Null(GameObject.Find("Game Logo"));
	}
}
