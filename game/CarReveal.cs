/*
 * Runs the car reveal: it shows the car and a loader for 2.7 seconds, then plays the camera clips
 * named in CamAnims in order. Each clip fades in through BlackFade. RevealCarNow and FadeOut call
 * each other through index to move to the next shot.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarReveal : MonoBehaviour{
    public string[] CamAnims;
    public GameObject BlackFade;
    public float FadeSpeed;
    private int index;
    public GameObject Loader;
	public CarManager carManager;
	public GameObject ContinueButton;
        
    public virtual void OnEnable (){
        index = 0;
        BlackFade.SetActive(false);
		ContinueButton.SetActive(false);
        Loader.SetActive(true);
        StartCoroutine(FakeLoader());
    }
    
    public virtual void FadeIn (){
        BlackFade.GetComponent<Animation>()["BlackFade"].speed = FadeSpeed;
        BlackFade.GetComponent<Animation>().Play("BlackFade");
    }
    
    public virtual IEnumerator FadeOut (){
        // Starting at normalizedTime 1 with a negative speed plays the fade backwards, from its
        // end to its start.
        BlackFade.GetComponent<Animation>()["BlackFade"].normalizedTime = 1f;
        BlackFade.GetComponent<Animation>()["BlackFade"].speed = -FadeSpeed;
        BlackFade.GetComponent<Animation>().Play("BlackFade");
        yield return new WaitForSeconds(BlackFade.GetComponent<Animation>()["BlackFade"].length);
        // The chain stops once index reaches the last entry in CamAnims.
        if (index < CamAnims.Length - 1){
            index++;
            Debug.Log(index);
            this.gameObject.SendMessage("RevealCarNow");
        }
    }
    
    public virtual IEnumerator RevealCarNow (){
        FadeIn();
        Camera.main.GetComponent<Animation>().Play(CamAnims[index]);
        // The wait ends 0.3 seconds before the clip finishes, so the fade overlaps the end of the
        // shot.
        yield return new WaitForSeconds(Camera.main.GetComponent<Animation>()[CamAnims[index]].length - 0.3f);
        // The shot at index 4 starts no fade-out, so the chain ends there. Index 3 shows the
        // continue button.
        if (index != 4)
            StartCoroutine(FadeOut());
		if (index == 3)
			ContinueButton.SetActive(true);
    }
    
    public virtual IEnumerator FakeLoader (){
        carManager.ShowCar();
        yield return new WaitForSeconds(2.7f);
        Loader.SetActive(false);
        BlackFade.SetActive(true);
        StartCoroutine(RevealCarNow());
    }
}
