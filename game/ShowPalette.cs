/*
 * Switches between two colour palettes. It shows its own palette and hides the other one. It sets
 * the title and colours the two tab buttons as selected and unselected.
 */
using System;
using UnityEngine;
public class ShowPalette : MonoBehaviour
{
	public GameObject myPalette;

	public GameObject otherPalette;

	public UILabel Title;

	public string myTitle = String.Empty;

	public UISprite myButton;

	public Color SelectedColor;

	public UISprite OtherButton;

	public Color OtherColor;

	public GameObject ApplyButton;

	public virtual void OnClick()
	{
		otherPalette.SetActive(false);
		myPalette.SetActive(true);
		Title.text = myTitle;
		myButton.color = SelectedColor;
		// NGUI's UIButton tints its sprite to the hover, pressed and default colours, so all three
		// are set to keep the tab from turning back to its old colour on hover or press.
		myButton.GetComponent<UIButton>().hover = SelectedColor;
		myButton.GetComponent<UIButton>().pressed = SelectedColor;
		myButton.GetComponent<UIButton>().defaultColor = SelectedColor;
		OtherButton.color = OtherColor;
		OtherButton.GetComponent<UIButton>().hover = OtherColor;
		OtherButton.GetComponent<UIButton>().pressed = OtherColor;
		OtherButton.GetComponent<UIButton>().defaultColor = OtherColor;
		// ApplyButton is hidden so it is not left showing for a swatch in the palette that was
		// just hidden.
		ApplyButton.SetActive(false);
	}
}
