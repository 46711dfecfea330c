using UnityEngine;

/// <summary>
/// The race's running score: the bonus set for the race, cop and drift points, and the gold prize.
/// </summary>
[System.Serializable]
public class ScoreManager : MonoBehaviour {
	public int myBonus;
	public int CopScore;
	public int DriftScore;
	public int GoldAmount;

	public void Start () {
		myBonus = GameManager.myBonus;
	}

	public void AddCops (int score) {
		CopScore += score;
	}
}
