using UnityEngine;

/// <summary>
/// Purchase button of the roof spoiler list: buys the roof spoiler its tile set for the current car, at its price.
/// </summary>
[System.Serializable]
public class PurchaseRSpoiler : MonoBehaviour {
	public int RSpoilerIndex;
	public int RSpoilerPrice;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().RSpoilerPurchase(RSpoilerIndex, RSpoilerPrice);
	}
}
