/*
 * Plays the button effect, then waits a sixth of its "ButtonEffect" clip (e.g. 0.1 s for a 0.6 s
 * clip). It then sets the back-button state, reverses this menu's animation and opens NextMenu.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ShowBlackMarketMain : MonoBehaviour
{
	public GameObject MyMenu;

	public GameObject NextMenu;

	public bool isCamFov;

	public BackButton backButton;

	public GameObject ButtonEffect;

	public IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		backButton.state = myState.atBlackMarketMain;
		MyMenu.GetComponent<AnimSpeed>().ReverseAnim();
		if (isCamFov)
		{
			Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
		}
		NextMenu.SetActive(true);
	}
}
