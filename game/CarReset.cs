/*
 * Reset button: a click messages the Player-tagged object to reset its car, then the button stays
 * disabled for ten seconds. The same cooldown also runs once at Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarReset : MonoBehaviour{
    private GameObject PlayerCar;
    
	public virtual void OnEnable (){
	}
	
	public virtual void Start (){
		PlayerCar = GameObject.FindWithTag("Player");
        StartCoroutine(ResetButton());
    }
 
    public virtual void OnClick (){
        // SendMessage calls any ResetCar method on the car's components, such as
        // CarResetAndWrongWay.ResetCar.
        PlayerCar.SendMessage("ResetCar");
        StartCoroutine(ResetButton());
    }
    
    public virtual IEnumerator ResetButton (){
        this.GetComponent<UIButton>().isEnabled = false;
        yield return new WaitForSeconds(10);
        this.GetComponent<UIButton>().isEnabled = true;
    }
}
