using UnityEngine;

/// <summary>
/// While enabled, sets the rival car back on its wheels, keeping its heading, when it lies overturned.
/// </summary>
[System.Serializable]
public class AiCarReset : MonoBehaviour {

	public void Update () {
		if (Vector3.Angle(transform.up, Vector3.up) > 90f)
			transform.rotation = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);
	}
}
