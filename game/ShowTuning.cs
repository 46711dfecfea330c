/*
 * Tuning tile that waits one sixth of the ButtonEffect clip, then opens myPopUp and hides
 * TilesMain. If the Maxed marker is active, the click does nothing after the effect.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ShowTuning : MonoBehaviour {
    public GameObject TilesMain;
    public GameObject myPopUp;
    public GameObject ButtonEffect;
    public BackButton backButton;
    public GameObject Maxed;
    public bool isMaxed = false;

    public virtual void OnEnable()
    {
        // isMaxed only ever becomes true here; OnClick checks Maxed.activeSelf itself at click
        // time.
        if (Maxed.activeSelf)
            isMaxed = true;
    }

    public virtual IEnumerator OnClick()
    {
        ButtonEffect.SetActive(true);
        yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
        if (!Maxed.activeSelf)
        {
            backButton.state = myState.atUpgradesSub;
            myPopUp.SetActive(true);
            TilesMain.SetActive(false);
        }
    }
}
