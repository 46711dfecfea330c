/*
 * After a sixth of the button-effect clip, records in backButton whether the garage was entered
 * from the story screen. It then blocks the car-select button, reverses this menu's animation and
 * opens NextMenu.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ShowGarage : MonoBehaviour
{
	public GameObject MyMenu;

	public GameObject NextMenu;

	public bool isCamFov;

	public BackButton backButton;

	public bool FromStory;

	public GameObject ButtonEffect;

	public SelectCar carSelect;

	public IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		if (FromStory)
		{
			backButton.state = myState.atGarageFromStory;
			backButton.FromStory = FromStory;
		}
		else
		{
			backButton.state = myState.atGarage;
			backButton.FromStory = FromStory;
		}
		carSelect.isClickable = false;
		MyMenu.GetComponent<AnimSpeed>().ReverseAnim();
		if (isCamFov)
		{
			Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
		}
		NextMenu.SetActive(true);
	}
}
