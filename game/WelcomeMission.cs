/*
 * Click handler that fills GameManager's static race settings for a "Welcome" race with a bonus
 * and a blueprint reward. It picks player index 0 and the track name, plays the button effect,
 * waits a sixth of its clip length, then loads the "Loading" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

[System.Serializable]
public class WelcomeMission : MonoBehaviour {
	
	public GameObject ButtonEffect;
	
	public IEnumerator OnClick () {
		
		GameManager.GameType = "Welcome";
		GameManager.RaceTitle = "FOR PAUL";
		GameManager.RaceDetail = "PAYBACK";
		
		GameManager.myBonus = 3500;
		
		GameManager.RewardBluePrint = true;
		GameManager.BPDisplayName = "Subaru BRZ";
		GameManager.BPCarName = "BRZ";
		
		CarActivator.PlayerIndex = 0;
		
		LoadLevel.LevelName = "DayTrack";
		
		ButtonEffect.SetActive(true);
		// For example, a 0.6 s "ButtonEffect" clip gives a 0.1 s wait.
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6f);
		
		SceneManager.LoadScene("Loading", LoadSceneMode.Single);
		
		
	}
}
