/*
 * After a sixth of the button-effect clip, replaces the customization menu with the colors menu
 * and plays the "CamToPaint" camera clip forward from its start.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ShowColors : MonoBehaviour
{
	public GameObject CustomizationMain;

	public GameObject ColorsMain;

	public GameObject ButtonEffect;

	public BackButton backButton;

	public IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		CustomizationMain.SetActive(false);
		backButton.state = myState.atColorType;
		Camera.main.GetComponent<Animation>()["CamToPaint"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToPaint"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToPaint");
		ColorsMain.SetActive(true);
	}
}
