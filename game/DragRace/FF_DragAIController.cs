/*
 * Runs an opponent drag car that copies the player car's tuning. Start takes the player's gear
 * speeds and shift multipliers, one step slower when the player is set to win and stronger
 * otherwise. FixedUpdate drives the car toward FinisObj, fills a position bar and shifts by itself
 * once the GasFill gauge passes a threshold. Each shift goes through ChangeGear, which rolls a
 * random early, perfect or late shift by difficulty, raises the gear and pauses acceleration for
 * 0.8 seconds. After StopCar, FixedUpdate bleeds off speed and wheel spin until the car halts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FF_DragAIController : MonoBehaviour {

	public bool move, isHandbrake;
	public int CarPR,MaxPR;
	public float BrakePower;
	public int MaxSpeed;
	public float currentSpeed;
	public float RPM;
	public float RMP_Multiplier;
	public int[] GearSpeed;
	public int currentgear;
	public GameObject[] Wheeles;
	public bool changingGear;
	/// <summary>
	/// Set by ChangeGear and cleared only when ChangingGear ends, so the gauge check in FixedUpdate
	/// fires at most one shift per 0.8 second window.
	/// </summary>
	private bool changeNow;
	public GameObject Anim;
	[Space(10)]
	[Header("Enemy Type")]
	public bool isEasy;
	public bool isMedium;
	public bool isBoss;
	[Space(10)]
	[Header("Fill Calculation")]
	public Transform FinisObj;
	public float distance;
	private float totalDistance;
	private bool DistanceCheck;
	public float distancePercentage;
	public UISprite PosFill,GasFill;

	public bool isWin;
	[Header("Car Speed Multiplier")]
	[Space(10)]
	public float Early_multiplier = 1.5f;
	public float Perfect_multiplier = 8;
	public float late_multiplier = 0.5f;

	public FF_DragCarController PlayerCar;
	public EnemyMeterScript myMeter;
	public int MeterUp = 30;
	public float wheelSpeed = 4.5f;
	void Start()
	{
		PlayerCar = GameObject.FindWithTag("Player").GetComponent<FF_DragCarController>();
		MeterUp = PlayerCar.MeterUp;

		// The player's Awake already ran CheckWin (levels added once); take its result.
		isWin = PlayerCar.isWin;
		// On a player win each gear ceiling is one below the player's (player 20 gives 19).
		// Otherwise it is one above and uses stronger early and perfect multipliers. GearSpeed
		// must not be longer than the player's array.
		if (isWin) {
			for (int i = 0; i < GearSpeed.Length; i++) {
				GearSpeed [i] = PlayerCar.GearSpeed [i] - 1;
			}
		} else {
			for (int i = 0; i < GearSpeed.Length; i++) {
				GearSpeed [i] = PlayerCar.GearSpeed [i] + 1;
			}
			Early_multiplier = PlayerCar.Early_multiplier + 0.2f;
			Perfect_multiplier = PlayerCar.Perfect_multiplier + 0.5f;
			late_multiplier = PlayerCar.late_multiplier;
		}
	}
	void FixedUpdate()
	{
		// totalDistance is taken once on the first physics step, so progress is relative to the
		// start: starting 200 units away and now 50 gives distancePercentage 25 and fill 0.75.
		if (!DistanceCheck) {
			totalDistance = Vector3.Distance (transform.position, FinisObj.position);
			DistanceCheck = true;
		}

		if(move)
		{
			if (!isHandbrake) {
				distance = Vector3.Distance (transform.position, FinisObj.position);
				distancePercentage = (distance / totalDistance) * 100;
				PosFill.fillAmount = (100 - distancePercentage) / 100;

				// Speed climbs by RMP_Multiplier per second up to the current gear's ceiling and
				// holds while a shift is in progress. currentgear is used 1-based, so it must be
				// at least 1 once move is set.
				if (currentSpeed < GearSpeed [currentgear - 1] && !changingGear) {
					currentSpeed += (RMP_Multiplier * Time.deltaTime);
				}
				// The step scales with both the gear ceiling and currentSpeed, so the same
				// currentSpeed covers more ground in a higher gear.
				transform.Translate (Vector3.forward * Time.deltaTime * GearSpeed [currentgear - 1] * currentSpeed / 10);


				// Shifts only while the gauge reads above 0.72, no shift is pending and a higher
				// gear exists. The Length check keeps the next GearSpeed index in range.
				if (GasFill.fillAmount > 0.72 && !changeNow && currentgear < GearSpeed.Length) {
					ChangeGear ();
				}
			} else {
				// Braking lowers speed by BrakePower per second but pauses during a shift. Under
				// 0.2 the car stops and move is cleared.
				if (currentSpeed > 0.2f && !changingGear) {
					currentSpeed -= (BrakePower * Time.deltaTime);
				}
				transform.Translate (Vector3.forward * Time.deltaTime * GearSpeed [currentgear - 1] * currentSpeed / 10);

				// Wheel animation slows by 3.5 per second from its last speed and is stopped
				// outright once it falls under 0.03.
				if (wheelSpeed > 0.01) {
					wheelSpeed -= 3.5f * Time.deltaTime;
					for (int i = 0; i < Wheeles.Length; i++) {
						Wheeles [i].GetComponent<Animation> () ["WheelRotate"].speed = wheelSpeed;
					}
				}
				if (wheelSpeed < 0.03) {
					for (int i = 0; i < Wheeles.Length; i++) {
						Wheeles [i].GetComponent<Animation> ().Stop ();
					}
				}
				if (currentSpeed < 0.2f) {
					move = false;
					for (int i = 0; i < Wheeles.Length; i++) {
						Wheeles [i].GetComponent<Animation> ().Stop ();
					}
				}
			}
		}
	}
	/// <summary>
	/// Launch: lowers MeterUp by 3 on a player win and raises it by 8 otherwise. It then makes the
	/// first shift, tells the enemy meter the starter fired, and starts movement and wheel spin.
	/// </summary>
	void EnableControls()
	{
		if (isWin) {
			MeterUp = MeterUp - 3;
		} else {
			MeterUp = MeterUp + 8;
		}
		ChangeGear ();
		myMeter.StarterLaunched ();
		move = true;
		for (int i = 0; i < Wheeles.Length; i++) {
			Wheeles [i].GetComponent<Animation> () ["WheelRotate"].speed = wheelSpeed;
			Wheeles [i].GetComponent<Animation> ().Play ("WheelRotate");
		}
	}
	public void EarlyShift()
	{
		StartCoroutine (ChangingGear());
		currentgear++;
		RMP_Multiplier = Early_multiplier;

	}
	public void PerfectShift()
	{
		StartCoroutine (ChangingGear());
		currentgear++;
		RMP_Multiplier = Perfect_multiplier;
	}
	public void LateShift()
	{
		StartCoroutine (ChangingGear());
		currentgear++;
		RMP_Multiplier = late_multiplier;

	}
	public void ChangeGear()
	{
		changeNow = true;
		// The int overload of Random.Range excludes 15, so maxRandom is 0 to 14. Easy gives 3
		// perfect, 4 late and 8 early outcomes. Medium gives 4 early and 11 perfect. Boss always
		// shifts perfectly.
		int maxRandom = Random.Range (0 , 15);
		if (isEasy) {
			if (maxRandom == 3 || maxRandom == 7 || maxRandom == 10) {
				PerfectShift ();
			} else if (maxRandom == 1 || maxRandom == 4 || maxRandom == 9 || maxRandom == 13) {
				LateShift ();
			} else {
				EarlyShift ();
			}
		} else if (isMedium) {
			if (maxRandom == 3 || maxRandom == 7 || maxRandom == 10 || maxRandom == 12) {
				EarlyShift ();
			} else {
				PerfectShift ();
			}
		} else if (isBoss) {
			PerfectShift ();
		}

			// Only gears above 1 are reported to the enemy meter.
			if (currentgear > 1) {
				myMeter.ShiftNow (currentgear);
			}
	}
	public IEnumerator ChangingGear()
	{
		changingGear = true;
		wheelSpeed = 8;
		// StartCoroutine runs this body up to the first yield before the caller increments
		// currentgear. This check therefore sees the gear from before the shift.
		if (currentgear > 0) {
			Anim.GetComponent<Animation> () ["CarShift"].speed = 4.5f;
			Anim.GetComponent<Animation> ().Play ("CarShift");
		}
		yield return new WaitForSeconds (0.8f);
		changingGear = false;
		changeNow = false;
	}

	/// <summary>
	/// Only flags the handbrake and plays the brake clip. FixedUpdate's braking branch does the
	/// slowing.
	/// </summary>
	public void StopCar()
	{
		isHandbrake = true;
		Anim.GetComponent<Animation> ()["CarBrake"].speed = 0.25f;
		Anim.GetComponent<Animation> ().Play ("CarBrake");
	}
}
