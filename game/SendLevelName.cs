/*
 * Stores LevelName in the static LoadLevel.LevelName, then replaces the current scene with
 * "Loading".
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class SendLevelName : MonoBehaviour
{
	public string LevelName;

	public void OnClick()
	{
		LoadLevel.LevelName = LevelName;
		SceneManager.LoadScene("Loading", LoadSceneMode.Single);
	}
}
