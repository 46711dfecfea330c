/*
 * Controls one headlight tile in the car customization menu. OnEnable labels it APPLIED or
 * AVAILABLE by comparing its index with the current car's SelectedHeadlight. OnClick reads the
 * part's lock state from PlayerPrefs to choose between the shared Apply and Purchase buttons, then
 * previews the headlight on the car. The label text set in OnEnable is the state that OnClick
 * checks later.
 */
using UnityEngine;

public class ShowHeadlight : MonoBehaviour
{
	public int HeadlightIndex;

	public int HeadlightPrice;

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
		// Both shared buttons are hidden whenever the tile is shown, so only a click brings one
		// back.
		PurchaseButton.SetActive(false);
		ApplyButton.SetActive(false);
		if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedHeadlight == HeadlightIndex)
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
		// The key joins car name, "Headlight" and index, so a car named "Alpha" with index 3 uses
		// "AlphaHeadlight3", and each car tracks its own unlocks.
		if (PlayerPrefs.HasKey(carManager.CarNames[SelectedCar] + "Headlight" + HeadlightIndex))
		{
			// A stored value that is neither "Unlocked" nor "Locked" matches no branch, so both
			// buttons stay hidden and the car is not previewed.
			if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "Headlight" + HeadlightIndex) == "Unlocked")
			{
				if (myLabel.text == "APPLIED")
				{
					ApplyButton.SetActive(false);
				}
				else
				{
					ApplyButton.GetComponent<ApplyHeadlight>().HeadlightIndex = HeadlightIndex;
					ApplyButton.SetActive(true);
				}
				PurchaseButton.SetActive(false);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowHeadlight(HeadlightIndex);
			}
			else if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "Headlight" + HeadlightIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				// Index and price are handed to PurchaseHeadlight before the button is activated.
				PurchaseButton.GetComponent<PurchaseHeadlight>().HeadlightIndex = HeadlightIndex;
				PurchaseButton.GetComponent<PurchaseHeadlight>().HeadlightPrice = HeadlightPrice;
				PurchaseButton.SetActive(true);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowHeadlight(HeadlightIndex);
			}
		}
		else
		{
			// A headlight with no saved key is recorded as "Locked" and then gets the same
			// Purchase setup as the locked branch.
			PlayerPrefs.SetString(carManager.CarNames[SelectedCar] + "Headlight" + HeadlightIndex, "Locked");
			PurchaseButton.GetComponent<PurchaseHeadlight>().HeadlightIndex = HeadlightIndex;
			PurchaseButton.GetComponent<PurchaseHeadlight>().HeadlightPrice = HeadlightPrice;
			PurchaseButton.SetActive(true);
			ApplyButton.SetActive(false);
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowHeadlight(HeadlightIndex);
		}
	}
}
