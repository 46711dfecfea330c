/*
 * Opens the scoop mods screen. It shows the button effect, waits a sixth of its clip, hides the
 * mods menu and sets the back button to atScoopMods. It then plays the camera clip forward from
 * its start.
 */
using System.Collections;
using UnityEngine;
public class ShowScoopMods : MonoBehaviour
{
	public GameObject ModsMenu;

	public GameObject ScoopModsMain;

	public GameObject ButtonEffect;

	public BackButton backButton;

	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		// A 1.2 s ButtonEffect clip gives a 0.2 s wait.
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		backButton.state = myState.atScoopMods;
		Camera.main.GetComponent<Animation>()["CamToScoopMods"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToScoopMods"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToScoopMods");
		ScoopModsMain.SetActive(true);
	}
}
