/*
 * Opens the roof spoiler mods screen. It shows the button effect and waits a sixth of its clip. It
 * then hides the mods menu, sets the back button state and plays the camera move from the start.
 */
using System.Collections;
using UnityEngine;
public class ShowRSpoilerMods : MonoBehaviour
{
	public GameObject ModsMenu;

	public GameObject RSpoilerModsMain;

	public GameObject ButtonEffect;

	public BackButton backButton;

	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		// The back button uses this state to choose where to return.
		backButton.state = myState.atRSpoilerMods;
		Camera.main.GetComponent<Animation>()["CamToRSpoilerMods"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToRSpoilerMods"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToRSpoilerMods");
		RSpoilerModsMain.SetActive(true);
	}
}
