/*
 * Controls the player's drag car. Awake reads the saved engine, gear and nitro levels and the car
 * rating, then CheckWin adds upgrade bonuses and decides isWin, which the opponent reads in its
 * own Start. FixedUpdate drives the car toward FinisObj, applies a decaying nitro boost while
 * NosStarted is set, and updates the progress bar and percentage label. The three shift methods
 * raise the gear and pause acceleration, and StopCar switches FixedUpdate to braking until the car
 * stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FF_DragCarController : MonoBehaviour {

	public string CarName;
	public bool   isWin;
	public bool move;
	public bool isHandbrake;
	public int StockPR,CarPR,EnemyPR;
	public float BrakePower;
	public int MaxSpeed;
	public float currentSpeed;
	public float RPM;
	public float RMP_Multiplier;
	public int[] GearSpeed;
	public int currentgear;
	public GameObject[] Wheeles;
	public bool changingGear;
	public GameObject Anim;
	public GameObject SpeedFx;
	private bool showFx;
	[Header("Fill Calculation")]
	[Space(10)]
	public Transform FinisObj;
	public float distance;
	private float totalDistance;
	private bool DistanceCheck;
	public float distancePercentage;
	public UILabel PercentageLabel;
	private int percent;
	public UISprite PosFill;
	[Header("Nos Calculations")]
	[Space(10)]
	public float[] Nos_Multiplier;
	public int NosLevel;
	public bool NosStarted;
	public GameObject[] Exhausts,NosEffect;
	public int SelectedNos;

	[Header("Car Speed Multiplier")]
	[Space(10)]
	public float Early_multiplier = 1.5f;
	public float Perfect_multiplier = 8;
	public float late_multiplier = 0.5f;
	public float NosSpeed = 3.2f;
	public float NosValue = 1;

	public AudioSource TireScreech;
	public int MeterUp = 30;
	/// <summary>
	/// CheckWin reacts only to levels 1 and 2. Any other saved value, including the default 0,
	/// leaves the stats as set in the inspector.
	/// </summary>
	private int EngineLvl,GearLvl;
	float wheelSpeed = 4.5f;
	void Awake()
	{
		EngineLvl = PlayerPrefs.GetInt (CarName + "EngineLvl");
		GearLvl = PlayerPrefs.GetInt (CarName + "GearLvl");
		NosLevel = PlayerPrefs.GetInt (CarName + "NitroLvl");
		CarPR = PlayerPrefs.GetInt (CarName + "CarPR");
		EnemyPR = GameManager.EnemyPR;

		CheckWin();
		// SelectedNos ends as the index of the last active exhaust, which picks the NosEffect
		// shown during nitro.
		for (int i = 0; i < Exhausts.Length; i++) {
			if (Exhausts [i].activeSelf) {
				SelectedNos = i;
			}
		}
	}
	/// <summary>
	/// Bonuses are added in place, so a second call stacks them. EngineLvl 2 with GearLvl 1 adds 3
	/// to each gear speed, 0.3 to Perfect_multiplier and 0.4 to Early_multiplier. A tie in rating
	/// counts as a win.
	/// </summary>
	public bool CheckWin()
	{
		int finalPR = CarPR - StockPR;

		if (EngineLvl == 1) {
			for (int i = 0; i < GearSpeed.Length; i++) {
				GearSpeed [i] = GearSpeed [i] + 1;
			}
			Perfect_multiplier = Perfect_multiplier + 0.1f;
			Early_multiplier = Early_multiplier + 0.2f;
		}
		else if (EngineLvl == 2) {
			for (int i = 0; i < GearSpeed.Length; i++) {
				GearSpeed [i] = GearSpeed [i] + 2;
			}
			Perfect_multiplier = Perfect_multiplier + 0.2f;
			Early_multiplier = Early_multiplier + 0.2f;
		}
		if (GearLvl == 1) {
			for (int i = 0; i < GearSpeed.Length; i++) {
				GearSpeed [i] = GearSpeed [i] + 1;
			}
			Perfect_multiplier = Perfect_multiplier + 0.1f;
			Early_multiplier = Early_multiplier + 0.2f;
		}
		else if (GearLvl == 2) {
			for (int i = 0; i < GearSpeed.Length; i++) {
				GearSpeed [i] = GearSpeed [i] + 2;
			}
			Perfect_multiplier = Perfect_multiplier + 0.2f;
			Early_multiplier = Early_multiplier + 0.2f;
		}

		int Winner;
		if (CarPR >= EnemyPR) {
			Winner = 1;
		} else {
			Winner = 0;
		}
		if (Winner == 0) {
			isWin = false;
		} else {
			isWin = true;
		}
		return isWin;
	}

	void FixedUpdate()
	{
		if (!DistanceCheck) {
			totalDistance = Vector3.Distance (transform.position, FinisObj.position);
			DistanceCheck = true;
		}

		if(move)
		{
			if (!isHandbrake) {
				// While the current level's multiplier exceeds 1, it is used as NosValue and
				// decays by NosSpeed per second. It is written back into Nos_Multiplier, so the
				// boost is spent for the rest of the race. A value of 2.0 with NosSpeed 3.2 drops
				// below 1 after about 0.31 seconds.
				if (NosStarted) {
					if (Nos_Multiplier [NosLevel] > 1) {
						NosEffect [SelectedNos].SetActive (true);
						NosValue = Nos_Multiplier [NosLevel];
						Nos_Multiplier [NosLevel] -= NosSpeed * Time.deltaTime;
					} else {
						NosStarted = false;
						for (int i = 0; i < NosEffect.Length; i++) {
							NosEffect [i].SetActive (false);
						}
						// Holds the last value, at or just under 1, for one step; the next step's
						// non-nitro branch sets it back to 1.
						NosValue = Nos_Multiplier [NosLevel];
					}
				} else {
					for (int i = 0; i < NosEffect.Length; i++) {
						NosEffect [i].SetActive (false);
					}
					NosValue = 1;
				}

				distance = Vector3.Distance (transform.position, FinisObj.position);
				distancePercentage = (distance / totalDistance) * 100;
				PosFill.fillAmount = (100 - distancePercentage) / 100;

				// The int cast truncates, so 25.7 percent remaining shows as 75.
				percent = (100 - (int)distancePercentage);
				PercentageLabel.text = percent.ToString ();

				if (currentSpeed < GearSpeed [currentgear - 1] && !changingGear) {
					// Nitro speeds up acceleration toward the gear ceiling but does not raise the
					// ceiling itself.
					currentSpeed += (RMP_Multiplier * Time.deltaTime * NosValue);
				}
				// showFx ensures the speed effect is switched on only once. StopCar switches it
				// off.
				if (currentSpeed > 10 && !showFx) {
					SpeedFx.SetActive (true);
					showFx = true;
				}
				transform.Translate (Vector3.forward * Time.deltaTime * GearSpeed [currentgear - 1] * currentSpeed / 10);
			} else {
				if (currentSpeed > 0.2f && !changingGear) {
					currentSpeed -= (BrakePower * Time.deltaTime);
				}
				transform.Translate (Vector3.forward * Time.deltaTime * GearSpeed [currentgear - 1] * currentSpeed / 10);

				if (wheelSpeed > 0.01) {
					wheelSpeed -= 3.5f * Time.deltaTime;
					for (int i = 0; i < Wheeles.Length; i++) {
						Wheeles [i].GetComponent<Animation> () ["WheelRotate"].speed = wheelSpeed;
					}
				}

				if (currentSpeed < 0.2) {
					for (int i = 0; i < Wheeles.Length; i++) {
						Wheeles [i].GetComponent<Animation> ().Stop ();
					}
				}
				if (currentSpeed < 0.2f) {
					move = false;
				}
			}
		}
	}
	/// <summary>
	/// Unlike the opponent, launch sets gear 1 directly without a shift, so GearSpeed[0] is the
	/// first ceiling.
	/// </summary>
	void EnableControls()
	{
		currentgear = 1;
		move = true;
		TireScreech.Play ();
		for (int i = 0; i < Wheeles.Length; i++) {
			Wheeles [i].GetComponent<Animation> () ["WheelRotate"].speed = wheelSpeed;
			Wheeles [i].GetComponent<Animation> ().Play ("WheelRotate");
		}
	}

	/// <summary>
	/// Flashes all nitro effects for 1.1 seconds on every shift.
	/// </summary>
	IEnumerator GearEffects()
	{
		for (int i = 0; i < NosEffect.Length; i++) {
			NosEffect [i].SetActive (true);
		}
		yield return new WaitForSeconds (1.1f);
		for (int i = 0; i < NosEffect.Length; i++) {
			NosEffect [i].SetActive (false);
		}
	}

	public void EarlyShift()
	{
		// The shift coroutine starts before the increment, so its animation check sees the old
		// gear.
		StartCoroutine (ChangingGear());
		currentgear++;
		RMP_Multiplier = Early_multiplier;
		GetComponent<AudioSource> ().Play ();
		StartCoroutine (GearEffects());
	}
	public void PerfectShift()
	{
		StartCoroutine (ChangingGear());
		currentgear++;
		RMP_Multiplier = Perfect_multiplier;
		GetComponent<AudioSource> ().Play ();
		StartCoroutine (GearEffects());
	}
	public void LateShift()
	{
		StartCoroutine (ChangingGear());
		currentgear++;
		RMP_Multiplier = late_multiplier;
		GetComponent<AudioSource> ().Play ();
		StartCoroutine (GearEffects());
	}

	public IEnumerator ChangingGear()
	{
		changingGear = true;
		wheelSpeed = 8;
		if (currentgear > 0) {
			Anim.GetComponent<Animation> () ["CarShift"].speed = 4.5f;
			Anim.GetComponent<Animation> ().Play ("CarShift");
		}
		yield return new WaitForSeconds (0.8f);
		changingGear = false;
	}

	/// <summary>
	/// Only flags the handbrake and hides the speed effect. FixedUpdate then slows the car and
	/// clears move below 0.2.
	/// </summary>
	public void StopCar()
	{
		isHandbrake = true;
		SpeedFx.SetActive (false);
		Anim.GetComponent<Animation> ()["CarBrake"].speed = 0.35f;
		Anim.GetComponent<Animation> ().Play ("CarBrake");
	}
}
