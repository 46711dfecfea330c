/*
 * Drives one spoiler tile in the garage. OnEnable labels the tile APPLIED or AVAILABLE by
 * comparing the current car's SelectedSpoiler with SpoilerIndex. OnClick reads a per-car,
 * per-spoiler lock string from PlayerPrefs and offers either ApplySpoiler or PurchaseSpoiler,
 * previewing the spoiler on the car in both cases. OnClick later reads back the label text that
 * OnEnable sets.
 */
using UnityEngine;

[System.Serializable]
public class ShowSpoiler : MonoBehaviour {
    public int SpoilerIndex;
    public int SpoilerPrice;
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
        if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedSpoiler == SpoilerIndex)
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
        // Both buttons are hidden first, so at most one of them ends up shown.
        PurchaseButton.SetActive(false);
        ApplyButton.SetActive(false);
        SelectedCar = carManager.CarIndex;
        // The key joins the car name, "Spoiler" and the index, so car "Rally" with SpoilerIndex 2
        // uses "RallySpoiler2".
        if (PlayerPrefs.HasKey(carManager.CarNames[SelectedCar] + "Spoiler" + SpoilerIndex))
        {
            // Only the exact strings Unlocked and Locked are handled; any other stored value
            // leaves both buttons hidden and shows no preview.
            if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "Spoiler" + SpoilerIndex) == "Unlocked")
            {
                // Relies on the label written in OnEnable, so an already applied spoiler gets no
                // Apply button.
                if (myLabel.text == "APPLIED")
                    ApplyButton.SetActive(false);
                else
                {
                    ApplyButton.GetComponent<ApplySpoiler>().SpoilerIndex = SpoilerIndex;
                    ApplyButton.SetActive(true);
                }
                PurchaseButton.SetActive(false);
                carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowSpoiler(SpoilerIndex);
            }
            else if (PlayerPrefs.GetString(carManager.CarNames[SelectedCar] + "Spoiler" + SpoilerIndex) == "Locked")
            {
                ApplyButton.SetActive(false);
                PurchaseButton.GetComponent<PurchaseSpoiler>().SpoilerIndex = SpoilerIndex;
                PurchaseButton.GetComponent<PurchaseSpoiler>().SpoilerPrice = SpoilerPrice;
                PurchaseButton.SetActive(true);
                carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowSpoiler(SpoilerIndex);
            }
        }
        else
        {
            // A missing key is first recorded as Locked, so the next click on this tile takes the
            // Locked branch.
            PlayerPrefs.SetString(carManager.CarNames[SelectedCar] + "Spoiler" + SpoilerIndex, "Locked");
            PurchaseButton.GetComponent<PurchaseSpoiler>().SpoilerIndex = SpoilerIndex;
            PurchaseButton.GetComponent<PurchaseSpoiler>().SpoilerPrice = SpoilerPrice;
            PurchaseButton.SetActive(true);
            ApplyButton.SetActive(false);
            carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowSpoiler(SpoilerIndex);
        }
    }
}
