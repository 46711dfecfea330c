using UnityEngine;

/// <summary>
/// Applies the saved graphics quality at start, Medium when none is saved.
/// </summary>
[System.Serializable]
public class QualityManager : MonoBehaviour {

	public void Start () {
		string Quality = "Medium";
		if (PlayerPrefs.HasKey("Quality"))
			Quality = PlayerPrefs.GetString("Quality");

		if (Quality == "High")
			QualitySettings.currentLevel = QualityLevel.Beautiful;
		else if (Quality == "Medium")
			QualitySettings.currentLevel = QualityLevel.Fast;
		else if (Quality == "Low")
			QualitySettings.currentLevel = QualityLevel.Fastest;
	}
}
