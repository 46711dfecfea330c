/*
 * Loads the saved graphics quality and highlights the matching option. It applies a new choice to
 * Unity's QualitySettings and saves it as "High", "Medium" or "Low". The Selections order is 0 for
 * low, 1 for medium and 2 for high.
 */
using UnityEngine;

[System.Serializable]
public class GetSetQuality : MonoBehaviour
{
    public QualityManager qualityManager;
    public GameObject[] Selections;
    string Quality;

    public void Start()
    {
        qualityManager = GameObject.Find("QualityManager").GetComponent<QualityManager>();

        if (PlayerPrefs.HasKey("Quality"))
            Quality = PlayerPrefs.GetString("Quality");
        else
            Quality = "Medium";

        for (int i=0; i<Selections.Length; i++)
        {
            Selections[i].SetActive(false);
        }

        // A missing key has already become "Medium". Any saved string other than "High" or
        // "Medium" highlights index 0.
        if (Quality == "High")
            Selections[2].SetActive(true);
        else if (Quality == "Medium")
            Selections[1].SetActive(true);
        else
            Selections[0].SetActive(true);
    }

    public void ChangeQuality(int level, string Setting )
    {
        for (int i=0; i<Selections.Length; i++)
        {
            Selections[i].SetActive(false);
        }
        // The highlight comes from level and the engine setting from Setting. An unrecognised
        // Setting moves the highlight but changes and saves nothing.
        Selections[level].SetActive(true);

        if (Setting == "High")
        {
            QualitySettings.currentLevel = QualityLevel.Beautiful;
            PlayerPrefs.SetString("Quality", "High");
        }
        else if (Setting == "Medium")
        {
            QualitySettings.currentLevel = QualityLevel.Fast;
            PlayerPrefs.SetString("Quality", "Medium");
        }
        else if (Setting == "Low")
        {
            QualitySettings.currentLevel = QualityLevel.Fastest;
            PlayerPrefs.SetString("Quality", "Low");
        }
    }
}
