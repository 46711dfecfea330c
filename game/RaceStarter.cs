/*
 * Runs the pre-race sequence. Start finds the Player and, outside time trials, the Enemy car.
 * StartAnim freezes both cars, aims the follow camera, and then either opens the controls menu on
 * a first run or goes to CheckInstructions. The chosen control type and whether its instructions
 * were seen are kept in PlayerPrefs. HideInstructions marks "ControlsShown" before starting
 * StartRace, so later runs go straight through CheckInstructions. StartRace runs the countdown,
 * then hands control to the cars, the timer and nitro regeneration.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RaceStarter : MonoBehaviour
{
	public int countMax;

	private int countDown;

	public GameObject[] LabelsObjs;

	public GameObject Enemy;

	public GameObject Player;

	public GameObject FollowCamera;

	public RaceTimer UITimer;

	public GameObject[] UIContents;

	public GameObject[] InstructionMenu;

	public GameObject ControlsMenu;

	public GameObject Dirtness;

	public NosButton nosButton;

	public bool once;

	public CopsManager copManager;

	public void Start()
	{
		Player = GameObject.FindWithTag("Player");
		// Because "Multiplayer" and "Welcome" already differ from "TimeTrial", the Enemy lookup
		// runs for every game type except "TimeTrial".
		if (GameManager.GameType != "TimeTrial" || GameManager.GameType == "Multiplayer" || GameManager.GameType == "Welcome")
		{
			Enemy = GameObject.FindWithTag("Enemy");
		}
		Player.GetComponent<RCC_CarControllerV3>().enabled = true;
	}

	public IEnumerator StartRace()
	{
		yield return new WaitForSeconds(1.3f);
		countDown = countMax;
		// Counts from countMax down to 0, showing LabelsObjs[countDown] for one second each, so
		// LabelsObjs needs more than countMax entries. With countMax 3, labels 3, 2, 1 and 0 show
		// in turn, and the cars are released about 5.3 seconds after the call.
		while (countDown > -1)
		{
			// The race HUD in UIContents appears together with label 2.
			if (countDown == 2)
			{
				LabelsObjs[countDown].SetActive(true);
				for (int i = 0; i < UIContents.Length; i++)
				{
					UIContents[i].SetActive(true);
				}
			}
			else
			{
				LabelsObjs[countDown].SetActive(true);
			}
			yield return new WaitForSeconds(1f);
			LabelsObjs[countDown].SetActive(false);
			countDown--;
		}
		// Enemy controls are re-enabled only for the same game types whose Enemy StartAnim
		// disabled.
		if (GameManager.GameType == "Mission" || GameManager.GameType == "Multiplayer" || GameManager.GameType == "Welcome")
		{
			Enemy.GetComponent<RCC_CarControllerV3>().EnableControls();
			Enemy.GetComponent<AiCarReset>().enabled = true;
		}
		Player.GetComponent<RCC_CarControllerV3>().enabled = true;
		Player.GetComponent<RCC_CarControllerV3>().EnableControls();
		UITimer.StartNow();
		StartCoroutine(nosButton.InitRegen());
	}

	public void StartAnim()
	{
		if (GameManager.GameType == "Mission" || GameManager.GameType == "Multiplayer" || GameManager.GameType == "Welcome")
		{
			Enemy.SendMessage("DisableControls");
		}
		Player.SendMessage("DisableControls");
		FollowCamera.GetComponent<RCC_Camera>().playerCar = Player.transform;
		if (!PlayerPrefs.HasKey("ControlsShown"))
		{
			StartCoroutine(ShowControls());
		}
		else
		{
			CheckInstructions();
		}
	}

	public IEnumerator ShowControls()
	{
		yield return new WaitForSeconds(0.3f);
		ControlsMenu.SetActive(true);
	}

	public IEnumerator ShowInstructionsAndStart(int controltype)
	{
		yield return new WaitForSeconds(0.3f);
		ControlsMenu.SetActive(false);
		InstructionMenu[controltype].SetActive(true);
		// Index 0 stands for button controls and any other index for tilt; the flag for that type
		// is stored so CheckInstructions skips these instructions next time.
		PlayerPrefs.SetString("Controls", controltype == 0 ? "Button" : "Tilt");
		if (controltype == 0)
		{
			PlayerPrefs.SetString("ButtonIntstruction", "Shown");
		}
		else
		{
			PlayerPrefs.SetString("TiltIntstruction", "Shown");
		}
		StartCoroutine(copManager.Chatter());
	}

	public void CheckInstructions()
	{
		// If "Controls" holds neither "Button" nor "Tilt", no coroutine is started here.
		if (PlayerPrefs.GetString("Controls") == "Button")
		{
			if (!PlayerPrefs.HasKey("ButtonIntstruction"))
			{
				StartCoroutine(ShowInstructionsAndStart(0));
				return;
			}
			StartCoroutine(StartRace());
			StartCoroutine(copManager.Chatter());
		}
		else if (PlayerPrefs.GetString("Controls") == "Tilt")
		{
			if (!PlayerPrefs.HasKey("TiltIntstruction"))
			{
				StartCoroutine(ShowInstructionsAndStart(1));
				return;
			}
			StartCoroutine(StartRace());
			StartCoroutine(copManager.Chatter());
		}
	}

	public void HideInstructions()
	{
		for (int i = 0; i < InstructionMenu.Length; i++)
		{
			InstructionMenu[i].SetActive(false);
		}
		PlayerPrefs.SetString("ControlsShown", "Yes");
		StartCoroutine(StartRace());
	}
}
