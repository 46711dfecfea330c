/*
 * After a sixth of the button-effect clip, hides the mods menu, sets the back-button state and
 * plays the camera move to the body-kit view before opening that menu.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ShowBodyKitMods : MonoBehaviour
{
	public GameObject ModsMenu;

	public GameObject BodyKitModsMain;

	public GameObject ButtonEffect;

	public BackButton backButton;

	public IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		backButton.state = myState.atBodyKitMods;
		// Resetting time and speed makes the clip play forward from its start, whatever state an
		// earlier play left it in.
		Camera.main.GetComponent<Animation>()["CamToBodyKitMods"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToBodyKitMods"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToBodyKitMods");
		BodyKitModsMain.SetActive(true);
	}
}
