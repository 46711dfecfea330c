/*
 * On click it hides myMain, or quits the application when isQuit is set.
 */
using UnityEngine;

[System.Serializable]
public class CloseButton : MonoBehaviour{
	
	public GameObject myMain;
	public bool isQuit;
	
    public virtual void OnClick (){
		if(!isQuit)
        	myMain.SetActive(false);
		else
			Application.Quit();
    }
}
