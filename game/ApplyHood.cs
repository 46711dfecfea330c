using UnityEngine;

/// <summary>
/// Apply button of the hood list: applies the hood its tile set to the current car.
/// </summary>
[System.Serializable]
public class ApplyHood : MonoBehaviour {
	public int HoodIndex;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyHood(HoodIndex);
	}
}
