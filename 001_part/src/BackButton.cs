using UnityEngine;

/// <summary>
/// Where the player is in the garage menus; Clickable is false while a first run must not go back.
/// </summary>
[System.Serializable]
public class BackButton : MonoBehaviour {
	public myState state;
	public bool Clickable = true;
	public bool FromStory;
}
