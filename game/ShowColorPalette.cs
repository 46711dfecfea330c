/*
 * After a sixth of the button-effect clip, moves the camera to the rim or body paint view chosen
 * by isRim. It then sets the matching back-button state and swaps the color buttons for the
 * palette.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ShowColorPalette : MonoBehaviour
{
	public GameObject ColorPalette;

	public GameObject ColorButtons;

	public bool isRim;

	public GameObject ButtonEffect;

	public BackButton backButton;

	public IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		if (isRim)
		{
			// Time 0 and speed 1 restart the camera clip forward from its first frame.
			Camera.main.GetComponent<Animation>()["CamToRimPaint"].normalizedTime = 0f;
			Camera.main.GetComponent<Animation>()["CamToRimPaint"].speed = 1f;
			Camera.main.GetComponent<Animation>().Play("CamToRimPaint");
			backButton.state = myState.atRimPaint;
		}
		else
		{
			Camera.main.GetComponent<Animation>()["CamToBodyPaint"].normalizedTime = 0f;
			Camera.main.GetComponent<Animation>()["CamToBodyPaint"].speed = 1f;
			Camera.main.GetComponent<Animation>().Play("CamToBodyPaint");
			backButton.state = myState.atBodyPaint;
		}
		ColorPalette.SetActive(true);
		ColorButtons.SetActive(false);
	}
}
