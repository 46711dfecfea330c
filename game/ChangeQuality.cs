/*
 * Quality button: it plays the button effect, waits a sixth of its clip, then passes myIndex and
 * mySetting, which defaults to "Low", to GetSetQuality.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChangeQuality : MonoBehaviour{
    public int myIndex;
    public string mySetting;
    public GameObject ButtonEffect;
    public GetSetQuality getSet;
    
    public ChangeQuality (){
        mySetting = "Low";
    }
    
    public virtual IEnumerator OnClick (){
        ButtonEffect.SetActive(true);
        yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
        getSet.ChangeQuality(myIndex,mySetting);
    }
}
