/*
 * Opens the rim mods screen. It shows the button effect and waits a sixth of its clip. It then
 * hides the mods menu, sets the back button to atRimMods and runs the camera clip forward from
 * frame zero.
 */
using System.Collections;
using UnityEngine;
public class ShowRimMods : MonoBehaviour
{
	public GameObject ModsMenu;

	public GameObject RimModsMain;

	public GameObject ButtonEffect;

	public BackButton backButton;

	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		// The back state is set before the camera clip starts.
		backButton.state = myState.atRimMods;
		Camera.main.GetComponent<Animation>()["CamToRimMods"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToRimMods"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToRimMods");
		RimModsMain.SetActive(true);
	}
}
