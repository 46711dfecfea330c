using UnityEngine;

/// <summary>
/// Apply button of the roof scoop list: applies the roof scoop its tile set to the current car.
/// </summary>
[System.Serializable]
public class ApplyScoop : MonoBehaviour {
	public int ScoopIndex;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyScoop(ScoopIndex);
	}
}
