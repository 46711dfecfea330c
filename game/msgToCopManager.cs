/*
 * When a collider tagged "PlayerCar" enters this trigger, sends the method name held in Msg to
 * copManager through SendMessage, waits one second, then destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class msgToCopManager : MonoBehaviour {
	
	public GameObject copManager;
	
	public string Msg = "";
	
	public void Start () {
	
	}
	
	public IEnumerator OnTriggerEnter (Collider other){
		if(other.GetComponent<Collider>().tag == "PlayerCar") {
		
			copManager.SendMessage(Msg);
			yield return new WaitForSeconds(1);
			Destroy(this.gameObject);
		}	
		
		
	}
}
