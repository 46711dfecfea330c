using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Loading scene's component: opens the scene named in LevelName.
/// </summary>
[System.Serializable]
public class LoadLevel : MonoBehaviour {
	public static string LevelName;

	public void Start () {
		SceneManager.LoadScene(LevelName);
	}
}
