/*
 * Connects a hold-to-accelerate pedal to the meter and the car's start animation. Pressing sets
 * padelShift and isAccel and plays CarStart forward at triple speed. Releasing clears them and
 * plays the clip backward. Start also runs FakeStart, which holds the flags for 0.2 seconds as a
 * short press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GasPedal : MonoBehaviour {

	bool pressing;
	private bool once;
	public MeterScript myMeter;

	public FF_DragCarController Player;

	void Start () 
	{
		Player = GameObject.FindWithTag ("Player").GetComponent<FF_DragCarController> ();
		StartCoroutine (FakeStart ());
	}

	void OnPress(bool isPressed)
	{
		if (isPressed) 
		{
			if (!once) {
				once = true;
			}

			myMeter.padelShift = true;
			myMeter.isAccel = true;
			Player.Anim.GetComponent<Animation> ()["CarStart"].speed = 3;
			Player.Anim.GetComponent<Animation> () ["CarStart"].normalizedTime = Player.Anim.GetComponent<Animation> () ["CarStart"].time;
			Player.Anim.GetComponent<Animation> ().Play ("CarStart");
		} else 
		{
			// Release also clears isTriggered, which a press never sets.
			myMeter.isTriggered = false;
			myMeter.padelShift = false;
			myMeter.isAccel = false;
			// Starting at normalizedTime 1 with negative speed runs the clip from its end back to
			// its start.
			Player.Anim.GetComponent<Animation> ()["CarStart"].normalizedTime = 1; 
			Player.Anim.GetComponent<Animation> ()["CarStart"].speed = -3;
			Player.Anim.GetComponent<Animation> ().Play ("CarStart");
		}
	}

	void NoPress()
	{
		pressing = false;
	}

	IEnumerator FakeStart()
	{
		myMeter.padelShift = true;
		myMeter.isAccel = true;
		// After this 0.2 second wait the meter flags are cleared as if the pedal were released.
		yield return new WaitForSeconds (0.2f);
		myMeter.padelShift = false;
		myMeter.isAccel = false;
		myMeter.isTriggered = false;
	}
}
