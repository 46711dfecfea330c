/*
 * Counts gear shifts clicked on this object while the player car moves and the object is
 * clickable. Each click up to MaxGears raises currentGear, reports it to the meter and disables
 * the collider for shiftDelay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FF_ShiftGear : MonoBehaviour {

	public int currentGear;
	public MeterScript myMeter;
	public float shiftDelay;
	public int MaxGears;
	public bool Notclicable;
	public FF_DragCarController Player;
	// Use this for initialization
	void Start () 
	{
		Player = GameObject.FindWithTag ("Player").GetComponent<FF_DragCarController> ();
	}
	void OnClick() 
	{
		if (Player.move && !Notclicable) 
		{
			if (currentGear < MaxGears) {
				currentGear++;
				myMeter.ShiftNow (currentGear);
				StartCoroutine (ChangeGear ());
			}
		}
	}

	/// <summary>
	/// With the collider off, clicks do not reach this object, so quick repeated taps cannot skip
	/// gears before shiftDelay passes.
	/// </summary>
	IEnumerator ChangeGear()
	{
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		yield return new WaitForSeconds (shiftDelay);
		gameObject.GetComponent<BoxCollider> ().enabled = true;
	}

}
