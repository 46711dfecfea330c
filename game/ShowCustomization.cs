/*
 * After the button-effect delay, moves the camera to the mods view and shows only the car at
 * carManager.CarIndex, along with its mods menu.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ShowCustomization : MonoBehaviour
{
	public GameObject CustomizationMain;

	public GameObject CustomizationSub;

	public GameObject[] Cars;

	public GameObject[] CarModsMenu;

	public GameObject ButtonEffect;

	public CarManager carManager;

	public BackButton backButton;

	public IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		CustomizationMain.SetActive(false);
		backButton.state = myState.atCustomizationSub;
		Camera.main.GetComponent<Animation>()["CamToMods"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToMods"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToMods");
		// Cars and CarModsMenu share the index, so both need more than CarIndex entries; other
		// entries of CarModsMenu are not hidden here.
		for (int i = 0; i < Cars.Length; i++)
		{
			Cars[i].SetActive(false);
		}
		CustomizationSub.SetActive(true);
		Cars[carManager.CarIndex].SetActive(true);
		CarModsMenu[carManager.CarIndex].SetActive(true);
	}
}
