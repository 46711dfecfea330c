using UnityEngine;

/// <summary>
/// Purchase button of the rim list: buys the rim its tile set for the current car, at its price.
/// </summary>
[System.Serializable]
public class PurchaseRim : MonoBehaviour {
	public int RimIndex;
	public int RimPrice;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().RimPurchase(RimIndex, RimPrice);
	}
}
