/*
 * Click handler that waits one sixth of the ButtonEffect clip, then tells blackMarketManager which
 * supply drop to show. It sets the black market sub-state on the back button, reverses MyMenu and
 * activates NextMenu.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ShowSupplyDrop : MonoBehaviour {
    public GameObject MyMenu;
    public GameObject NextMenu;
    public bool isCamFov;
    public BackButton backButton;
    public GameObject ButtonEffect;
    public BlackMarketManager blackMarketManager;
    public int myDropIndex;

    public virtual IEnumerator OnClick()
    {
        ButtonEffect.SetActive(true);
        yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
        // Set before NextMenu is activated, so the drop index is already in place when that menu
        // turns on.
        blackMarketManager.SupplyToShow = myDropIndex;
        backButton.state = myState.atBlackMarketSub;
        MyMenu.GetComponent<AnimSpeed>().ReverseAnim();
        if (isCamFov)
            Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
        NextMenu.SetActive(true);
    }
}
