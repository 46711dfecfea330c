/*
 * Controls one scoop tile. OnEnable labels it from the car's SelectedScoop. OnClick looks up the
 * per-car PlayerPrefs lock string for the scoop. It shows ApplyScoop for an unlocked scoop not yet
 * applied or PurchaseScoop with the price for a locked one, and previews the scoop.
 */
using UnityEngine;

public class ShowScoop : MonoBehaviour
{
	public int ScoopIndex;

	public int ScoopPrice;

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
		if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedScoop == ScoopIndex)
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
		// The key is car name + "Scoop" + index, e.g. "AlphaScoop0" for the first scoop on
		// "Alpha".
		if (PlayerPrefs.HasKey(carManager.CarNames[SelectedCar] + "Scoop" + ScoopIndex))
		{
			if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "Scoop" + ScoopIndex) == "Unlocked")
			{
				// An applied scoop keeps Apply hidden but is still previewed below.
				if (myLabel.text == "APPLIED")
				{
					ApplyButton.SetActive(false);
				}
				else
				{
					ApplyButton.GetComponent<ApplyScoop>().ScoopIndex = ScoopIndex;
					ApplyButton.SetActive(true);
				}
				PurchaseButton.SetActive(false);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowScoop(ScoopIndex);
			}
			else if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "Scoop" + ScoopIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				PurchaseButton.GetComponent<PurchaseScoop>().ScoopIndex = ScoopIndex;
				PurchaseButton.GetComponent<PurchaseScoop>().ScoopPrice = ScoopPrice;
				PurchaseButton.SetActive(true);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowScoop(ScoopIndex);
			}
		}
		else
		{
			// With no key yet, "Locked" is written so later clicks go through the stored-value
			// branches.
			PlayerPrefs.SetString(carManager.CarNames[SelectedCar] + "Scoop" + ScoopIndex, "Locked");
			PurchaseButton.GetComponent<PurchaseScoop>().ScoopIndex = ScoopIndex;
			PurchaseButton.GetComponent<PurchaseScoop>().ScoopPrice = ScoopPrice;
			PurchaseButton.SetActive(true);
			ApplyButton.SetActive(false);
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowScoop(ScoopIndex);
		}
	}
}
