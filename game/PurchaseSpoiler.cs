using UnityEngine;

/// <summary>
/// Purchase button of the spoiler list: buys the spoiler its tile set for the current car, at its price.
/// </summary>
[System.Serializable]
public class PurchaseSpoiler : MonoBehaviour {
	public int SpoilerIndex;
	public int SpoilerPrice;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SpoilerPurchase(SpoilerIndex, SpoilerPrice);
	}
}
