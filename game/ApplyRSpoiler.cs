using UnityEngine;

/// <summary>
/// Apply button of the roof spoiler list: applies the roof spoiler its tile set to the current car.
/// </summary>
[System.Serializable]
public class ApplyRSpoiler : MonoBehaviour {
	public int RSpoilerIndex;
	public CarManager carManager;

	public void OnClick () {
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyRSpoiler(RSpoilerIndex);
	}
}
