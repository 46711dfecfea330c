using UnityEngine;

/// <summary>
/// Apply button of the rim list: applies the rim its tile set to the current car.
/// </summary>
[System.Serializable]
public class ApplyRim : MonoBehaviour {
	public int RimIndex;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyRim(RimIndex);
	}
}
