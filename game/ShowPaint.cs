/*
 * Handles one paint swatch for either the rim or the body, chosen by isRim. A swatch counts as
 * applied only when the car's stored colour index and matte flag both match. Awake and OnEnable
 * run the same check to set the APPLIED or OWNED label and ribbon colour. OnClick previews the
 * colour, passes it to the shared ApplyPaint button and shows that button unless the swatch is
 * already applied.
 */
using UnityEngine;

public class ShowPaint : MonoBehaviour
{
	public int myColorIndex;

	public CarManager carManager;

	public bool isRim;

	public bool isMatte;

	public GameObject ApplyButton;

	public UILabel myLabel;

	public UISprite Ribbon;

	public Color AppliedColor;

	public Color OwnedColor;

	public virtual void OnEnable()
	{
		if (isRim)
		{
			// Index alone is not enough: the rim index 2 in gloss on a swatch for index 2 matte
			// gives OWNED.
			if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().RimColorIndex == myColorIndex && carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().isRimMatte == isMatte)
			{
				// ApplyButton is hidden in every branch, so it appears only after a swatch is
				// clicked.
				ApplyButton.SetActive(false);
				myLabel.text = "APPLIED";
				Ribbon.color = AppliedColor;
			}
			else
			{
				ApplyButton.SetActive(false);
				myLabel.text = "OWNED";
				Ribbon.color = OwnedColor;
			}
		}
		else if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().BodyColorIndex == myColorIndex && carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().isBodyMatte == isMatte)
		{
			ApplyButton.SetActive(false);
			myLabel.text = "APPLIED";
			Ribbon.color = AppliedColor;
		}
		else
		{
			ApplyButton.SetActive(false);
			myLabel.text = "OWNED";
			Ribbon.color = OwnedColor;
		}
	}

	/// <summary>
	/// Repeats the OnEnable check so the label is correct before the object is first enabled.
	/// </summary>
	public virtual void Awake()
	{
		if (isRim)
		{
			if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().RimColorIndex == myColorIndex && carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().isRimMatte == isMatte)
			{
				ApplyButton.SetActive(false);
				myLabel.text = "APPLIED";
				Ribbon.color = AppliedColor;
			}
			else
			{
				ApplyButton.SetActive(false);
				myLabel.text = "OWNED";
				Ribbon.color = OwnedColor;
			}
		}
		else if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().BodyColorIndex == myColorIndex && carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().isBodyMatte == isMatte)
		{
			ApplyButton.SetActive(false);
			myLabel.text = "APPLIED";
			Ribbon.color = AppliedColor;
		}
		else
		{
			ApplyButton.SetActive(false);
			myLabel.text = "OWNED";
			Ribbon.color = OwnedColor;
		}
	}

	public virtual void OnClick()
	{
		if (isRim)
		{
			// OnClick never changes the label; it reads the one last set by Awake or OnEnable.
			if (myLabel.text == "APPLIED")
			{
				ApplyButton.SetActive(false);
				Ribbon.color = AppliedColor;
			}
			else
			{
				ApplyButton.SetActive(true);
				Ribbon.color = OwnedColor;
			}
			// ApplyPaint's colour and matte flag are set even for an applied swatch, so the shared
			// button always holds the last swatch clicked.
			ApplyButton.GetComponent<ApplyPaint>().colorIndex = myColorIndex;
			ApplyButton.GetComponent<ApplyPaint>().isMatte = isMatte;
			// The preview takes the matte flag first and the index second.
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRimColor(isMatte, myColorIndex);
		}
		else
		{
			if (myLabel.text == "APPLIED")
			{
				ApplyButton.SetActive(false);
				Ribbon.color = AppliedColor;
			}
			else
			{
				ApplyButton.SetActive(true);
				Ribbon.color = OwnedColor;
			}
			ApplyButton.GetComponent<ApplyPaint>().colorIndex = myColorIndex;
			ApplyButton.GetComponent<ApplyPaint>().isMatte = isMatte;
			// Body preview uses the same argument order as the rim call.
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowBodyColor(isMatte, myColorIndex);
		}
	}
}
