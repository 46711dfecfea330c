/*
 * Controls one roof spoiler tile. OnEnable labels it APPLIED when its index equals the car's
 * SelectedRSpoiler and AVAILABLE otherwise. OnClick reads the per-car PlayerPrefs lock string for
 * the spoiler. It shows Apply for unlocked spoilers not yet applied, or Purchase with the price
 * for locked ones, and previews the spoiler.
 */
using UnityEngine;

public class ShowRoofSpoiler : MonoBehaviour
{
	public int RSpoilerIndex;

	public int RSpoilerPrice;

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
		if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedRSpoiler == RSpoilerIndex)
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
		// The key is car name + "RSpoiler" + index, so index 1 on a car named "Alpha" reads
		// "AlphaRSpoiler1".
		if (PlayerPrefs.HasKey(carManager.CarNames[SelectedCar] + "RSpoiler" + RSpoilerIndex))
		{
			if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "RSpoiler" + RSpoilerIndex) == "Unlocked")
			{
				// The label from OnEnable is the only check here, so a tile not refreshed since
				// the last apply can show a stale result.
				if (myLabel.text == "APPLIED")
				{
					ApplyButton.SetActive(false);
				}
				else
				{
					ApplyButton.GetComponent<ApplyRSpoiler>().RSpoilerIndex = RSpoilerIndex;
					ApplyButton.SetActive(true);
				}
				PurchaseButton.SetActive(false);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRSpoiler(RSpoilerIndex);
			}
			else if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "RSpoiler" + RSpoilerIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				// PurchaseRSpoiler gets index and price before the button becomes active.
				PurchaseButton.GetComponent<PurchaseRSpoiler>().RSpoilerIndex = RSpoilerIndex;
				PurchaseButton.GetComponent<PurchaseRSpoiler>().RSpoilerPrice = RSpoilerPrice;
				PurchaseButton.SetActive(true);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRSpoiler(RSpoilerIndex);
			}
		}
		else
		{
			// A missing key is saved as "Locked" first, then the tile is treated as an unpurchased
			// part.
			PlayerPrefs.SetString(carManager.CarNames[SelectedCar] + "RSpoiler" + RSpoilerIndex, "Locked");
			PurchaseButton.GetComponent<PurchaseRSpoiler>().RSpoilerIndex = RSpoilerIndex;
			PurchaseButton.GetComponent<PurchaseRSpoiler>().RSpoilerPrice = RSpoilerPrice;
			PurchaseButton.SetActive(true);
			ApplyButton.SetActive(false);
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRSpoiler(RSpoilerIndex);
		}
	}
}
