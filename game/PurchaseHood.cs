using UnityEngine;

/// <summary>
/// Purchase button of the hood list: buys the hood its tile set for the current car, at its price.
/// </summary>
[System.Serializable]
public class PurchaseHood : MonoBehaviour {
	public int HoodIndex;
	public int HoodPrice;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().HoodPurchase(HoodIndex, HoodPrice);
	}
}
