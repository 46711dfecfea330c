/*
 * Shows whether the car currently displayed by carManager is the saved selection. On click, it
 * saves that car as selected and updates the SelectCar header.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SelectRide : MonoBehaviour
{
	public int SelectedIndex;

	public int CurrentIndex;

	public CarManager carManager;

	public string CarName;

	public int CarPR;

	public bool isSelected;

	public UILabel SelectedLabel;

	public SelectCar topDetails;

	public GameObject SelectionSprite;

	public void Update()
	{
	}

	public void OnEnable()
	{
		StartCoroutine(GetData());
	}

	public IEnumerator GetData()
	{
		yield return new WaitForSeconds(0.1f);
		CurrentIndex = carManager.CarIndex;
		CarName = carManager.CarNames[CurrentIndex];
		CarPR = PlayerPrefs.GetInt(carManager.CarNames[CurrentIndex] + "CarPR");
		if (PlayerPrefs.HasKey("SelectedIndex"))
		{
			// Without a saved key, SelectedIndex keeps its previous value, which is 0 on a fresh
			// object, so car 0 then shows as selected.
			SelectedIndex = PlayerPrefs.GetInt("SelectedIndex");
		}
		if (SelectedIndex == CurrentIndex)
		{
			SelectedLabel.text = "Selected";
			SelectionSprite.SetActive(true);
		}
		else
		{
			SelectedLabel.text = "Select Car";
			SelectionSprite.SetActive(false);
		}
		Debug.Log("pass");
	}

	public void OnClick()
	{
		CurrentIndex = carManager.CarIndex;
		CarName = carManager.CarNames[CurrentIndex];
		CarPR = PlayerPrefs.GetInt(carManager.CarNames[CurrentIndex] + "CarPR");
		// CarPR is boxed into GetData's object parameter, which casts it back to int.
		topDetails.GetData(CurrentIndex, CarPR);
		PlayerPrefs.SetInt("SelectedIndex", CurrentIndex);
		SelectedLabel.text = "Selected";
		SelectionSprite.SetActive(true);
	}
}
