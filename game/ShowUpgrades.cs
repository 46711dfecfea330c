/*
 * Click handler that waits one sixth of the ButtonEffect clip and hides CustomizationMain. It then
 * sets the upgrades state on the back button, plays CamToUpgrades from its start at forward speed
 * and shows UpgradesMain.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ShowUpgrades : MonoBehaviour {
    public GameObject CustomizationMain;
    public GameObject UpgradesMain;
    public GameObject ButtonEffect;
    public BackButton backButton;

    public virtual IEnumerator OnClick()
    {
        ButtonEffect.SetActive(true);
        // For example, a 0.6 s ButtonEffect clip gives a 0.1 s delay before the menus switch.
        yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
        CustomizationMain.SetActive(false);
        backButton.state = myState.atUpgrades;
        Camera.main.GetComponent<Animation>()["CamToUpgrades"].normalizedTime = 0f;
        Camera.main.GetComponent<Animation>()["CamToUpgrades"].speed = 1f;
        Camera.main.GetComponent<Animation>().Play("CamToUpgrades");
        UpgradesMain.SetActive(true);
    }
}
