/*
 * Shows the chapter panel that holds the saved current mission, with six missions per chapter.
 * When no car has been chosen yet, it also prompts the player to pick one. It runs on every
 * enable: it hides all chapter panels and then turns exactly one back on.
 */
using UnityEngine;

[System.Serializable]
public class GetChapterDetails : MonoBehaviour 
{
    public GameObject[] Chapters;
    public int CurrentChapter;
    public GameObject SelectCarIcon;
    public int CurrentMission;
    public UILabel CarNameLabel;

    public void OnEnable()
    {
        // GetInt gives 0 when the key is missing, so a new save opens chapter 0.
        CurrentMission = PlayerPrefs.GetInt("CurrentMission");

        if (!PlayerPrefs.HasKey("SelectedIndex"))
        {
            // The prompt is only turned on here and never turned off, so hiding it is left to
            // other code.
            SelectCarIcon.SetActive(true);
            CarNameLabel.text = "TAP TO SELECT CAR";
        }

        // Every panel is hidden first so that only the chosen chapter stays visible.
        for (int i=0; i<Chapters.Length; i++)
        {
            Chapters[i].SetActive(false);
        }

        // Each branch covers six missions, so the chapter is CurrentMission / 6. For example,
        // mission 13 falls in the 12 to 17 range and selects chapter 2.
        if (CurrentMission >= 0 && CurrentMission < 6)
        {
            CurrentChapter = 0;
            Chapters[CurrentChapter].SetActive(true);
        }
        else if (CurrentMission >= 6 && CurrentMission < 12)
        {
            CurrentChapter = 1;
            Chapters[CurrentChapter].SetActive(true);
        }
        else if (CurrentMission >= 12 && CurrentMission < 18)
        {
            CurrentChapter = 2;
            Chapters[CurrentChapter].SetActive(true);
        }
        else if (CurrentMission >= 18 && CurrentMission < 24)
        {
            CurrentChapter = 3;
            Chapters[CurrentChapter].SetActive(true);
        }
        else if (CurrentMission >= 24 && CurrentMission < 30)
        {
            CurrentChapter = 4;
            Chapters[CurrentChapter].SetActive(true);
        }
        else if (CurrentMission >= 30 && CurrentMission < 36)
        {
            CurrentChapter = 5;
            Chapters[CurrentChapter].SetActive(true);
        }
        else if (CurrentMission >= 36 && CurrentMission < 42)
        {
            CurrentChapter = 6;
            Chapters[CurrentChapter].SetActive(true);
        }
        else if (CurrentMission >= 42 && CurrentMission < 48)
        {
            CurrentChapter = 7;
            Chapters[CurrentChapter].SetActive(true);
        }
        else if (CurrentMission >= 48 && CurrentMission < 54)
        {
            CurrentChapter = 8;
            Chapters[CurrentChapter].SetActive(true);
        }
        else if (CurrentMission >= 54 && CurrentMission < 60)
        {
            CurrentChapter = 9;
            Chapters[CurrentChapter].SetActive(true);
        }
        else if (CurrentMission >= 60 && CurrentMission < 66)
        {
            CurrentChapter = 10;
            Chapters[CurrentChapter].SetActive(true);
        }
        else
        {
            CurrentChapter = 11;
            Chapters[CurrentChapter].SetActive(true);
        }
	}
}
