/*
 * Handles one hood tile with the same flow as the other part tiles. OnEnable labels it from the
 * car's SelectedHood. OnClick looks up the per-car PlayerPrefs lock string, then shows Apply for
 * unlocked hoods or Purchase for locked ones and previews the hood.
 */
using UnityEngine;

public class ShowHood : MonoBehaviour
{
	public int HoodIndex;

	public int HoodPrice;

	public CarManager carManager;

	private int SelectedCar;

	public GameObject PurchaseButton;

	public GameObject ApplyButton;

	public UILabel myLabel;

	public UISprite Ribbon;

	public Color AppliedColor;

	public Color OwnedColor;

	public virtual void OnEnable()
	{
		PurchaseButton.SetActive(false);
		ApplyButton.SetActive(false);
		if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedHood == HoodIndex)
		{
			myLabel.text = "APPLIED";
			Ribbon.color = AppliedColor;
		}
		else
		{
			myLabel.text = "AVAILABLE";
			Ribbon.color = OwnedColor;
		}
	}

	public virtual void OnClick()
	{
		PurchaseButton.SetActive(false);
		ApplyButton.SetActive(false);
		SelectedCar = carManager.CarIndex;
		// The key is car name + "Hood" + index, e.g. "AlphaHood2" for index 2 on a car named
		// "Alpha".
		if (PlayerPrefs.HasKey(carManager.CarNames[SelectedCar] + "Hood" + HoodIndex))
		{
			if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "Hood" + HoodIndex) == "Unlocked")
			{
				// The label written by OnEnable decides whether Apply appears, so an unlocked hood
				// already on the car only gets a preview.
				if (myLabel.text == "APPLIED")
				{
					ApplyButton.SetActive(false);
				}
				else
				{
					ApplyButton.GetComponent<ApplyHood>().HoodIndex = HoodIndex;
					ApplyButton.SetActive(true);
				}
				PurchaseButton.SetActive(false);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowHood(HoodIndex);
			}
			else if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "Hood" + HoodIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				PurchaseButton.GetComponent<PurchaseHood>().HoodIndex = HoodIndex;
				PurchaseButton.GetComponent<PurchaseHood>().HoodPrice = HoodPrice;
				PurchaseButton.SetActive(true);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowHood(HoodIndex);
			}
		}
		else
		{
			// First click on a hood with no entry saves it as "Locked", so later clicks take the
			// HasKey path.
			PlayerPrefs.SetString(carManager.CarNames[SelectedCar] + "Hood" + HoodIndex, "Locked");
			PurchaseButton.GetComponent<PurchaseHood>().HoodIndex = HoodIndex;
			PurchaseButton.GetComponent<PurchaseHood>().HoodPrice = HoodPrice;
			PurchaseButton.SetActive(true);
			ApplyButton.SetActive(false);
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowHood(HoodIndex);
		}
	}
}
