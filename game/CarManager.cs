/*
 * Holds the garage car objects and either shows only the one at CarIndex or hides them all.
 */
using UnityEngine;

[System.Serializable]
public class CarManager : MonoBehaviour{
    public GameObject[] Cars;
    public int CarIndex;
    public string[] CarNames;
	
	public virtual void ShowCar (){
		for (int i = 0; i < Cars.Length; i++)
			Cars[i].SetActive(false);
		// CarIndex must be a valid index into Cars.
		Cars[CarIndex].SetActive(true);
	}
	
	public virtual void HideCar (){
		for (int i = 0; i < Cars.Length; i++)
			Cars[i].SetActive(false);
	}
}
