using UnityEngine;

/// <summary>
/// Apply button of the headlight list: applies the headlight its tile set to the current car.
/// </summary>
[System.Serializable]
public class ApplyHeadlight : MonoBehaviour {
	public int HeadlightIndex;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyHeadlight(HeadlightIndex);
	}
}
