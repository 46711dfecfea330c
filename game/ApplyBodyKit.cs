using UnityEngine;

/// <summary>
/// Apply button of the body kit list: applies the body kit its tile set to the current car.
/// </summary>
[System.Serializable]
public class ApplyBodyKit : MonoBehaviour {
	public int BodyKitIndex;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyBodyKit(BodyKitIndex);
	}
}
