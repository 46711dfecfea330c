using UnityEngine;

/// <summary>
/// Shows race progress: waypoints passed out of those under "WayPoint Container", at most 100.
/// </summary>
[System.Serializable]
public class PercentageCalculate : MonoBehaviour {
	public int myWayPoint;
	public UILabel PercentLabel;
	private int TotalWayPoints;

	public void Start () {
		TotalWayPoints = GameObject.Find("WayPoint Container").GetComponentsInChildren<Transform>().Length - 1;
	}

	public void Update () {
		int percent = myWayPoint * 100 / TotalWayPoints;
		if (percent > 100)
			percent = 100;
		PercentLabel.text = percent.ToString();
	}
}
