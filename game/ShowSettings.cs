/*
 * Click handler that plays a button effect and waits one sixth of its "ButtonEffect" clip. It then
 * marks the back button as being at settings, reverses MyMenu's animation, optionally plays the
 * garage camera FOV clip, and activates NextMenu.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ShowSettings : MonoBehaviour {
    public GameObject MyMenu;
    public GameObject NextMenu;
    public bool isCamFov;
    public BackButton backButton;
    public GameObject ButtonEffect;

    public virtual IEnumerator OnClick()
    {
        ButtonEffect.SetActive(true);
        yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
        backButton.state = myState.atSettings;
        MyMenu.GetComponent<AnimSpeed>().ReverseAnim();
        if (isCamFov)
            Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
        NextMenu.SetActive(true);
    }
}
