/*
 * Picks the first menu screen when enabled, in this order: the welcome screen on a first run, the
 * story menu when returning from story, otherwise the main menu. It also moves from welcome to the
 * garage and reveals the continue button.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuManager : MonoBehaviour 
{
    public BackButton backButton;
    public GameObject MainMenu;
    public GameObject StoryMenu;
    public GameObject GarageMenu;
    public GameObject WelcomeScreen;
    public GameObject ContinueButton;

    public GameObject ButtonEffect;

    public SelectCar carSelect;

    public void OnEnable()
    {
        // Nothing here sets "FirstRun", so this branch repeats until other code writes that key.
        if (!PlayerPrefs.HasKey("FirstRun"))
        {
            WelcomeScreen.SetActive(true);

            // A first run grants 3 "BRZBluePrints" and disables the back button while the welcome
            // screen is up.
            PlayerPrefs.SetInt("BRZBluePrints", 3);
            backButton.Clickable = false;
        }
        else if (GameManager.FromStory)
        {
            StoryMenu.SetActive(true);
            backButton.state = myState.atStory;
            carSelect.isClickable = true;
        }
        else
        {
            MainMenu.SetActive(true);
            backButton.state = myState.atMain;
        }
    }

    public IEnumerator ShowGarage()
    {
        ButtonEffect.SetActive(true);
        // The wait is one sixth of the button effect clip, so the press effect plays before the
        // screens swap.
        yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);

        WelcomeScreen.SetActive(false);
        GarageMenu.SetActive(true);
        backButton.state = myState.atGarage;
        backButton.Clickable = false;
    }

    public void ShowButton()
    {
        ContinueButton.SetActive(true);
    }
}
