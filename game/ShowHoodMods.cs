/*
 * Switches from the mods menu to the hood mods screen. It shows the button effect, waits a sixth
 * of its clip, hides the mods menu and sets the back button to atHoodMods. It then plays the
 * camera move from frame zero at normal speed.
 */
using System.Collections;
using UnityEngine;
public class ShowHoodMods : MonoBehaviour
{
	public GameObject ModsMenu;

	public GameObject HoodModsMain;

	public GameObject ButtonEffect;

	public BackButton backButton;

	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		// A 0.9 s ButtonEffect clip gives a 0.15 s delay.
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		backButton.state = myState.atHoodMods;
		Camera.main.GetComponent<Animation>()["CamToHoodMods"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToHoodMods"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToHoodMods");
		HoodModsMain.SetActive(true);
	}
}
