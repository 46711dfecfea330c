using UnityEngine;

/// <summary>
/// Apply button of the spoiler list: applies the spoiler its tile set to the current car.
/// </summary>
[System.Serializable]
public class ApplySpoiler : MonoBehaviour {
	public int SpoilerIndex;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplySpoiler(SpoilerIndex);
	}
}
