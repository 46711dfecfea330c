/*
 * Groups kit objects with a body position and per-rim positions for inspector setup.
 */
using UnityEngine;

[System.Serializable]
public class BodyKits {
	public GameObject[] Kits;
	public Vector3 BodyPos;
	public Vector3[] RimPos;
}
