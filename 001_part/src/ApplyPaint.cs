using UnityEngine;

/// <summary>
/// Apply button of a paint palette: saves the swatch's colour and finish on the current car's body,
/// or on its rims when isRim.
/// </summary>
[System.Serializable]
public class ApplyPaint : MonoBehaviour {
	public int colorIndex;
	public bool isMatte;
	public bool isRim;
	public CarManager carManager;

	public void OnClick () {
		if (isRim)
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyRimColor(isMatte, colorIndex);
		else
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyBodyColor(isMatte, colorIndex);
	}
}
