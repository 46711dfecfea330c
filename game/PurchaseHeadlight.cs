using UnityEngine;

/// <summary>
/// Purchase button of the headlight list: buys the headlight its tile set for the current car, at its price.
/// </summary>
[System.Serializable]
public class PurchaseHeadlight : MonoBehaviour {
	public int HeadlightIndex;
	public int HeadlightPrice;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().HeadlightPurchase(HeadlightIndex, HeadlightPrice);
	}
}
