/*
 * Opens the headlight mods screen from the mods menu. It plays the button effect, waits a sixth of
 * that clip's length, then hides the mods menu. It sets the back button's state, plays the camera
 * move from its start and shows the headlight screen.
 */
using System.Collections;
using UnityEngine;
public class ShowHeadlightMods : MonoBehaviour
{
	public GameObject ModsMenu;

	public GameObject HeadlightModsMain;

	public GameObject ButtonEffect;

	public BackButton backButton;

	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		// For example, a 0.6 s ButtonEffect clip gives a 0.1 s wait before the menus switch.
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		backButton.state = myState.atHeadlightMods;
		// Resetting normalizedTime and speed before Play makes the camera clip run forward from
		// its first frame, even if it last ended or ran in reverse.
		Camera.main.GetComponent<Animation>()["CamToHeadlightMods"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToHeadlightMods"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToHeadlightMods");
		HeadlightModsMain.SetActive(true);
	}
}
