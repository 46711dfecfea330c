using UnityEngine;

/// <summary>
/// Plays its object's clip forward at Speed when enabled; ReverseAnim plays it backward from the end.
/// </summary>
[System.Serializable]
public class AnimSpeed : MonoBehaviour {
	public string AnimName;
	public float Speed = 1f;

	public void OnEnable () {
		GetComponent<Animation>()[AnimName].normalizedTime = 0f;
		GetComponent<Animation>()[AnimName].speed = Speed;
		GetComponent<Animation>().Play(AnimName);
	}

	public void ReverseAnim () {
		GetComponent<Animation>()[AnimName].normalizedTime = 1f;
		GetComponent<Animation>()[AnimName].speed = -Speed;
		GetComponent<Animation>().Play(AnimName);
	}
}
