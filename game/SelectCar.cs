using System;
using UnityEngine;

[Serializable]
public class SelectCar : MonoBehaviour
{
	public bool isClickable;

	public GameObject SelectionMain;

	public BackButton backButton;

	public GameObject ButtonEffect;

	public GameObject StoryMain;

	public string[] CarName;

	public string[] DisplayName;

	public int CarPR;

	public UILabel NameLabel;

	public UILabel PRLabel;

	private int SelectedIndex;

	public CarManager carManager;

	public GameObject SelectIcon;

	/// <summary>
	/// isClickable guards against repeated clicks; ShowGarage also sets it to false.
	/// </summary>
	public void OnClick()
	{
		if (isClickable)
		{
			isClickable = false;
			ButtonEffect.SetActive(true);
			SelectionMain.SetActive(true);
			backButton.state = myState.atCarSelection;
			Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
			StoryMain.SetActive(false);
			SelectIcon.SetActive(false);
		}
	}

	/// <summary>
	/// carPR arrives boxed from SelectRide.OnClick and CarLocked.OnClick and must hold an int.
	/// </summary>
	public void GetData(int NameIndex, object carPR)
	{
		NameLabel.text = DisplayName[NameIndex];
		CarPR = (int)carPR;
		PRLabel.text = CarPR.ToString();
	}

	/// <summary>
	/// With no saved "SelectedIndex" the labels are left as they were; the saved index must stay
	/// within the bounds of DisplayName and CarName.
	/// </summary>
	public void OnEnable()
	{
		if (PlayerPrefs.HasKey("SelectedIndex"))
		{
			SelectedIndex = PlayerPrefs.GetInt("SelectedIndex");
			NameLabel.text = DisplayName[SelectedIndex];
			// The performance rating is stored per car under the key car name + "CarPR", with 0
			// when the key is missing.
			CarPR = PlayerPrefs.GetInt(CarName[SelectedIndex] + "CarPR");
			PRLabel.text = CarPR.ToString();
		}
	}

	/// <summary>
	/// Reads the saved index, so a car selected after OnEnable shows its own rating.
	/// </summary>
	public void UpgradePR()
	{
		SelectedIndex = PlayerPrefs.GetInt("SelectedIndex");
		CarPR = PlayerPrefs.GetInt(CarName[SelectedIndex] + "CarPR");
		PRLabel.text = CarPR.ToString();
	}
}
