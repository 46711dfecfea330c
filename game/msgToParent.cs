/*
 * On click, calls the method named by msg on Parent through SendMessage.
 */
using UnityEngine;

[System.Serializable]
public class msgToParent : MonoBehaviour {
	
	public GameObject Parent;
	public string  msg;
	
	public void OnClick () {
		Parent.SendMessage(msg);
	}
}
