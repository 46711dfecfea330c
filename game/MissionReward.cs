/*
 * Grants a reward after a mission: either mod points or tokens, or blueprints for a car when the
 * mission awards them. CardFlipped plays the button effect, hides the flip card and starts
 * ShowReward. ShowReward turns on one of three reward panels, updates PlayerPrefs, and then shows
 * the continue button after 1.5 seconds. A blueprint reward that finds nothing left to give turns
 * into a normal reward.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MissionReward : MonoBehaviour 
{
    public bool isBP;
    public string CarName;
    public GameObject[] Rewards;
    public GameObject FlipCard;
    public UILabel BPCarName;
    int ModPoints;
    int myTokens;

    public GameObject ContinueButton;
    public GameObject ButtonEffect;

    public bool AlreadyRewarded;

    public UILabel BPAmount_Label;

    public void Start()
    {
        // A mission that was already played never gives blueprints, whatever
        // GameManager.RewardBluePrint says.
        AlreadyRewarded = GameManager.AlreadyPlayed;
        if(AlreadyRewarded)
            isBP = false;
        else
            isBP = GameManager.RewardBluePrint;
    }

    public IEnumerator ShowReward()
    {
        if (!isBP)
        {
            // Random.Range(0, 14) returns 0 to 13. Values 0 to 7 give 2500 mod points (8 of 14
            // chances), and values 8 to 13 give 3 tokens (6 of 14).
            int RewardSelection = Random.Range(0, 14);
            if (RewardSelection <= 7)
            {
                Rewards[0].SetActive(false);
                Rewards[1].SetActive(false);
                Rewards[2].SetActive(false);
                Rewards[0].SetActive(true);
                ModPoints = PlayerPrefs.GetInt("ModPoints");
                ModPoints += 2500;
                PlayerPrefs.SetInt("ModPoints", ModPoints);
            }
            else if (RewardSelection > 7 && RewardSelection <= 14)
            {
                Rewards[0].SetActive(false);
                Rewards[1].SetActive(false);
                Rewards[2].SetActive(false);
                Rewards[1].SetActive(true);
                myTokens = PlayerPrefs.GetInt("Token");
                myTokens += 3;
                PlayerPrefs.SetInt("Token", myTokens);
            }
        }
        else if (isBP && !AlreadyRewarded)
        {
            CarName = GameManager.BPCarName;
            int TotalBluePrints = 0;

            // BRZ always counts 3 blueprints. Other cars read their total from PlayerPrefs, and a
            // missing total reads 0. In that case nothing is below it, so the normal reward is
            // given.
            if (CarName == "BRZ")
                TotalBluePrints = 3;
            else
                TotalBluePrints = PlayerPrefs.GetInt(CarName + "TotalBluePrints");
            
            int BluePrintsFound = PlayerPrefs.GetInt(CarName + "BluePrints");
            if (BluePrintsFound < TotalBluePrints)
            {
                Rewards[0].SetActive(false);
                Rewards[1].SetActive(false);
                Rewards[2].SetActive(false);
                Rewards[2].SetActive(true);
                // The welcome race sets the count to 3 directly rather than adding to it.
                if (GameManager.GameType == "Welcome")
                {
                    BluePrintsFound = 3;
                    BPAmount_Label.text = "x 3";
                }
                else
                {
                    // With more than one blueprint left, the reward is 1 or 2. For example, a
                    // total of 5 with 3 found adds 1 or 2. With one left it adds exactly 1, and
                    // only the first of these two paths writes the amount label.
                    int BPLeft = TotalBluePrints - BluePrintsFound;
                    if (BPLeft > 1)
                    {
                        int rand = Random.Range(1, 3);
                        BluePrintsFound += rand;
                        BPAmount_Label.text = "x " + rand;
                    }
                    else
                        BluePrintsFound += 1;
                }
                PlayerPrefs.SetInt(CarName + "BluePrints", BluePrintsFound);
                BPCarName.text = GameManager.BPDisplayName;
            }
            else
            {
                isBP = false;
                // SendMessage runs ShowReward as a coroutine, so with isBP now false this fallback
                // grants the normal reward.
                gameObject.SendMessage("ShowReward");
            }
        }

        // After the fallback, both this run and the restarted one reach this wait and turn the
        // continue button on.
        yield return new WaitForSeconds(1.5f);
        ContinueButton.SetActive(true);
    }

    public IEnumerator CardFlipped()
    {
        ButtonEffect.SetActive(true);
        yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);
        FlipCard.SetActive(false);
        StartCoroutine(ShowReward());
    }
}
