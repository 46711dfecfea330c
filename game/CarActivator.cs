/*
 * On Awake, turns on one car from Cars: the one at the shared static PlayerIndex for a player
 * instance, or at EnemyIndex for an AI instance, and only in Mission, Multiplayer or Welcome
 * games.
 */
using UnityEngine;

[System.Serializable]
public class CarActivator : MonoBehaviour {

	public GameObject[] Cars;
	 [System.NonSerialized] 	public static int PlayerIndex;
	 [System.NonSerialized] 	public static int EnemyIndex;
	 public bool isAI = false;
	 public void Awake () {
	 	 	
	 	 	if (isAI) {
	 	 	
	 	 		if (GameManager.GameType == "Mission" || GameManager.GameType == "Multiplayer" || GameManager.GameType == "Welcome") Cars[EnemyIndex].SetActive(true);
	 	 	}
	 	 	else Cars[PlayerIndex].SetActive(true);
	 
	 }
	 
}
