using UnityEngine;

/// <summary>
/// Purchase button of the roof scoop list: buys the roof scoop its tile set for the current car, at its price.
/// </summary>
[System.Serializable]
public class PurchaseScoop : MonoBehaviour {
	public int ScoopIndex;
	public int ScoopPrice;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ScoopPurchase(ScoopIndex, ScoopPrice);
	}
}
