/*
 * Plays the first clip of anims on CamTarget's animation when this shift button is clicked. It
 * plays only while the player moves, the sibling FF_ShiftGear is clickable and fewer than four
 * clicks have been counted.
 */
using UnityEngine;

public class GearEffect : MonoBehaviour {

	public Transform CamTarget;
	private int maxGear = 4,currentgear;
	public string[] anims;

	public FF_DragCarController Player;
	public float speed = 0.8f;


	void Awake()
	{
		Player = GameObject.FindWithTag ("Player").GetComponent<FF_DragCarController> ();
	}
	void OnClick()
	{
		// This count is separate from FF_ShiftGear.currentGear and capped at 4 whatever MaxGears
		// is set to.
		if (Player.move && !gameObject.GetComponent<FF_ShiftGear>().Notclicable && currentgear < maxGear) {
			// Layer 1 lets the clip take precedence over clips on layer 0.
			CamTarget.GetComponent<Animation> () [anims[0]].layer = 1;
			CamTarget.GetComponent<Animation> () [anims[0]].speed = speed;
			CamTarget.GetComponent<Animation> ().Play (anims[0]);
			currentgear++;
		} 

	}
}
