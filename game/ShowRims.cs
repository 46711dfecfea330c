/*
 * Controls one rim tile. OnEnable labels it from the car's SelectedRim. OnClick checks the per-car
 * PlayerPrefs lock string, then either offers ApplyRim for an unlocked rim or PurchaseRim with the
 * price for a locked one. Both of those paths preview the rim on the car.
 */
using UnityEngine;

public class ShowRims : MonoBehaviour
{
	public int RimIndex;

	public int RimPrice;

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
		// Only SelectedRim is compared; ownership does not affect the label here.
		if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedRim == RimIndex)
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
		// The key is car name + "Rim" + index, e.g. "AlphaRim4" for index 4 on "Alpha".
		if (PlayerPrefs.HasKey(carManager.CarNames[SelectedCar] + "Rim" + RimIndex))
		{
			if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "Rim" + RimIndex) == "Unlocked")
			{
				if (myLabel.text == "APPLIED")
				{
					ApplyButton.SetActive(false);
				}
				else
				{
					ApplyButton.GetComponent<ApplyRim>().RimIndex = RimIndex;
					ApplyButton.SetActive(true);
				}
				PurchaseButton.SetActive(false);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRim(RimIndex);
			}
			else if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "Rim" + RimIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				PurchaseButton.GetComponent<PurchaseRim>().RimIndex = RimIndex;
				PurchaseButton.GetComponent<PurchaseRim>().RimPrice = RimPrice;
				PurchaseButton.SetActive(true);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRim(RimIndex);
			}
		}
		else
		{
			// The key is created as "Locked" on the first click, so a rim is purchasable until
			// something stores "Unlocked".
			PlayerPrefs.SetString(carManager.CarNames[SelectedCar] + "Rim" + RimIndex, "Locked");
			PurchaseButton.GetComponent<PurchaseRim>().RimIndex = RimIndex;
			PurchaseButton.GetComponent<PurchaseRim>().RimPrice = RimPrice;
			PurchaseButton.SetActive(true);
			ApplyButton.SetActive(false);
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRim(RimIndex);
		}
	}
}
