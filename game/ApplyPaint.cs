using UnityEngine;

/// <summary>
/// Apply button of a paint palette: saves the swatch's colour and finish on the current car's body,
/// or on its rims when isRim, then shows its palette anew so the swatches mark the applied one.
/// </summary>
[System.Serializable]
public class ApplyPaint : MonoBehaviour {
	public int colorIndex;
	public bool isMatte;
	public bool isRim;
	public CarManager carManager;
	public GameObject ColorPalette;

	public void OnClick () {
		if (isRim)
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyRimColor(isMatte, colorIndex);
		else
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyBodyColor(isMatte, colorIndex);
		ColorPalette.SetActive(false);
		ColorPalette.SetActive(true);
	}
}
