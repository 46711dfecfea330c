/*
 * Click handler that waits one sixth of the ButtonEffect clip, then marks the back button as at
 * story and reverses MyMenu's animation. It optionally plays the garage FOV clip, enables clicking
 * on CarSelection and shows NextMenu.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ShowStoryMenu : MonoBehaviour {
    public GameObject MyMenu;
    public GameObject NextMenu;
    public bool isCamFov;
    public BackButton backButton;
    public GameObject ButtonEffect;
    public SelectCar CarSelection;

    public virtual IEnumerator OnClick()
    {
        ButtonEffect.SetActive(true);
        yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
        backButton.state = myState.atStory;
        MyMenu.GetComponent<AnimSpeed>().ReverseAnim();
        if (isCamFov)
            Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
        CarSelection.isClickable = true;
        NextMenu.SetActive(true);
    }
}
