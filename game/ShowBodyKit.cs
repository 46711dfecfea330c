/*
 * Shows one body kit's status for the car at carManager.CarIndex. On click, it previews the kit on
 * that car and offers the apply or purchase button depending on the kit's saved state.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowBodyKit : MonoBehaviour
{
	public int BodyKitIndex;

	public int BodyKitPrice;

	public CarManager carManager;

	private int SelectedCar;

	public GameObject PurchaseButton;

	public GameObject ApplyButton;

	public UILabel myLabel;

	public UISprite Ribbon;

	public Color AppliedColor;

	public Color OwnedColor;

	public void OnEnable()
	{
		PurchaseButton.SetActive(false);
		ApplyButton.SetActive(false);
		// OnClick later reads the label set here to decide whether the kit is already applied.
		if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedBodyKit == BodyKitIndex)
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

	public void OnClick()
	{
		PurchaseButton.SetActive(false);
		ApplyButton.SetActive(false);
		SelectedCar = carManager.CarIndex;
		// The key joins the car name, "BodyKit" and the index, e.g. "AlphaBodyKit2" for car name
		// "Alpha" and kit 2.
		if (PlayerPrefs.HasKey(carManager.CarNames[SelectedCar] + "BodyKit" + BodyKitIndex))
		{
			// A stored value other than "Unlocked" or "Locked" leaves both buttons hidden and
			// shows no preview.
			if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "BodyKit" + BodyKitIndex) == "Unlocked")
			{
				if (myLabel.text != "APPLIED")
				{
					ApplyButton.GetComponent<ApplyBodyKit>().BodyKitIndex = BodyKitIndex;
					ApplyButton.SetActive(true);
				}
				else
				{
					ApplyButton.SetActive(false);
				}
				PurchaseButton.SetActive(false);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowBodyKit(BodyKitIndex);
			}
			else if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "BodyKit" + BodyKitIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				PurchaseButton.GetComponent<PurchaseBodyKit>().BodyKitIndex = BodyKitIndex;
				PurchaseButton.GetComponent<PurchaseBodyKit>().BodyKitPrice = BodyKitPrice;
				PurchaseButton.SetActive(true);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowBodyKit(BodyKitIndex);
			}
		}
		else
		{
			// A first click on a kit with no saved state records it as "Locked" and offers
			// purchase.
			PlayerPrefs.SetString(carManager.CarNames[SelectedCar] + "BodyKit" + BodyKitIndex, "Locked");
			PurchaseButton.GetComponent<PurchaseBodyKit>().BodyKitIndex = BodyKitIndex;
			PurchaseButton.GetComponent<PurchaseBodyKit>().BodyKitPrice = BodyKitPrice;
			PurchaseButton.SetActive(true);
			ApplyButton.SetActive(false);
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowBodyKit(BodyKitIndex);
		}
	}
}
