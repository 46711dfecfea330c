/*
 * Runs the startup sequence. Start launches Show and updates a GameStarted launch counter in
 * PlayerPrefs. Show swaps the company logo for the game logo, asks InterstitialAd to ShowBanner on
 * Android, then shows the welcome screen on a first visit or the disclaimer otherwise. LoadGarage
 * hands off to the Loading scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Splash : MonoBehaviour {
    public GameObject CompanyLogo;
    public GameObject GameLogo;
    public GameObject Disclaimer;
    public GameObject WelcomeScreen;
    public GameObject InterstitialAd;
    private int gameStarted;

    public virtual void Start()
    {
        StartCoroutine(Show());
        // The first launch stores 0 and each later launch adds 1, so the third launch stores 2.
        if (PlayerPrefs.HasKey("GameStarted"))
        {
            gameStarted = PlayerPrefs.GetInt("GameStarted");
            PlayerPrefs.SetInt("GameStarted", gameStarted + 1);
        }
        else
            PlayerPrefs.SetInt("GameStarted", 0);
    }

    public virtual IEnumerator Show()
    {
        yield return new WaitForSeconds(3f);
        CompanyLogo.SetActive(false);
        GameLogo.SetActive(true);
        yield return new WaitForSeconds(3f);
        // The welcome screen appears only while no Welcome key exists in PlayerPrefs.
        if (!PlayerPrefs.HasKey("Welcome"))
        {
            GameLogo.SetActive(false);
            if (Application.platform == RuntimePlatform.Android)
                InterstitialAd.SendMessage("ShowBanner");
            WelcomeScreen.SetActive(true);
        }
        else
        {
            GameLogo.SetActive(false);
            if (Application.platform == RuntimePlatform.Android)
                InterstitialAd.SendMessage("ShowBanner");
            Disclaimer.SetActive(true);
        }
    }

    public virtual void LoadGarage()
    {
        // The target name goes into a static field because this object is destroyed once the
        // Loading scene replaces the current one.
        LoadLevel.LevelName = "Garage";
        SceneManager.LoadScene("Loading");
    }
}
