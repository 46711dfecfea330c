/*
 * Click handler that waits one sixth of the ButtonEffect clip and hides ModsMenu. It then sets the
 * back button to the spoiler mods state, plays the camera's CamToSpoilerMods clip and shows
 * SpoilerModsMain.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ShowSpoilerMods : MonoBehaviour {
    public GameObject ModsMenu;
    public GameObject SpoilerModsMain;
    public GameObject ButtonEffect;
    public BackButton backButton;

    public virtual IEnumerator OnClick()
    {
        ButtonEffect.SetActive(true);
        yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
        ModsMenu.SetActive(false);
        backButton.state = myState.atSpoilerMods;
        // Rewinding to 0 with speed 1 makes the clip play forward from its start, whatever state
        // an earlier play left it in.
        Camera.main.GetComponent<Animation>()["CamToSpoilerMods"].normalizedTime = 0f;
        Camera.main.GetComponent<Animation>()["CamToSpoilerMods"].speed = 1f;
        Camera.main.GetComponent<Animation>().Play("CamToSpoilerMods");
        SpoilerModsMain.SetActive(true);
    }
}
