using UnityEngine;

/// <summary>
/// Purchase button of the body kit list: buys the body kit its tile set for the current car, at its price.
/// </summary>
[System.Serializable]
public class PurchaseBodyKit : MonoBehaviour {
	public int BodyKitIndex;
	public int BodyKitPrice;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().BodyKitPurchase(BodyKitIndex, BodyKitPrice);
	}
}
