/*
 * Ends the race at the finish trigger, where whichever car enters first decides the result. The
 * player car entering stops the player, freezes both meters, hides the race UI and fills the
 * earnings labels from ScoreManager. Coroutines then mute the engine, play the win or lose clip,
 * and open the finish menu with an Android banner. SaveScore adds earnings to the saved totals,
 * then either advances mission progress and shows rewards, or returns to the garage through the
 * loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class FinishLine : MonoBehaviour {

	public GameObject FinishCam,Player;
	/// <summary>
	/// Stays "NoResult" until the first car crosses, then becomes "Win" or "Lose" and is not
	/// changed again.
	/// </summary>
	public string RaceResult = "NoResult";

	public MeterScript myMeter;
	public EnemyMeterScript EnemyMeter;
	public float MeterSpeed;
	public bool win;
	public AudioClip WinClip,LoseClip;
	public bool camTrigger;
	public GameObject CamPivot,FullScreenAd;
	public GameObject[] UIContents;
	public int myPos;
	public UISprite EnemyFill,PlayerFill;
	public int myBonus,CopScore,DriftScore;
	public UILabel BonusLabel, CopsLabel, DriftLabel, TotalLabel, ModsLabel;
	public int TotalEarnings;
	public UILabel FinishTitle;
	public ScoreManager scoreManager;
	public GameObject FinishMenu,RewardScreen,TitleMain,Totalbase,NosEffect;

	public bool isGold;
	public int GoldAmount;
	public GameObject GoldBase;
	public UILabel GoldLabel;
	public bool AlreadyPlayed;
	// Use this for initialization
	void Start () 
	{
		Player = GameObject.FindWithTag ("Player");
		CamPivot = GameObject.FindWithTag ("CamPivot");
		isGold = GameManager.isGold;
		AlreadyPlayed = GameManager.AlreadyPlayed;
		FullScreenAd = GameObject.Find ("Interstitial Ad");
	}
	void OnTriggerEnter(Collider other) 
	{
		if (other.GetComponent<Collider> ().tag == "PlayerCar") {
			FinishCam.SetActive (true);
			NosEffect.SetActive (false);
			Debug.Log ("Triggered");
			Camera.main.GetComponent<AudioListener> ().enabled = false;
			if (!camTrigger) {
				Player.GetComponent<FF_DragCarController>().StopCar();
				myMeter.isAccel = false;
				myMeter.RaceEnded = true;
				myMeter.isTriggered = false;
				myMeter.MeterSpeed = MeterSpeed;
				EnemyMeter.RaceEnded = true;
				EnemyMeter.MeterSpeed = MeterSpeed;
				for (int i = 0; i < UIContents.Length; i++) {
					if (UIContents [i].activeSelf) {
						UIContents [i].SetActive (false);
					}
				}
				StartCoroutine (HideMeter ());
				GetComponent<AudioSource> ().Play ();
				// The player arriving with no result yet wins. If an enemy crossed first,
				// RaceResult is already "Lose".
				if (RaceResult == "NoResult") {
					win = true;
					RaceResult = "Win";
					// Gold is shown only for a gold race not already played, the same condition
					// SaveScore uses to store it.
					if (isGold && !AlreadyPlayed) {
						GoldAmount = scoreManager.GoldAmount;
						GoldLabel.text = GoldAmount.ToString ();
					}
					myBonus = scoreManager.myBonus;
					BonusLabel.text = myBonus.ToString ();
					CopScore = scoreManager.CopScore;
					CopsLabel.text = CopScore.ToString ();
					DriftScore = scoreManager.DriftScore;
					DriftLabel.text = DriftScore.ToString ();
					// Earnings are bonus plus cop score; drift score is shown in both drift and
					// mods labels and is stored separately as ModPoints. On a loss the bonus is 0,
					// so earnings equal the cop score.
					TotalEarnings = myBonus + CopScore;
					ModsLabel.text = DriftScore.ToString ();
					TotalLabel.text = TotalEarnings.ToString ();
					FinishTitle.text = "SUCCESS";
				} else if (RaceResult == "Lose") {
					GetComponent<AudioSource> ().clip = LoseClip;
					win = false;
					myBonus = 0;
					BonusLabel.text = myBonus.ToString ();
					CopScore = scoreManager.CopScore;
					CopsLabel.text = CopScore.ToString ();
					DriftScore = scoreManager.DriftScore;
					DriftLabel.text = DriftScore.ToString ();
					TotalEarnings = myBonus + CopScore;
					ModsLabel.text = DriftScore.ToString ();
					TotalLabel.text = TotalEarnings.ToString ();
					FinishTitle.text = "FAILED";
				}
				StartCoroutine (WinSound ());
				CamPivot.GetComponent<Animation> ().Stop ();
				StartCoroutine (FinalScreen());
			}
		}else if (other.GetComponent<Collider> ().tag == "EnemyCar" && !camTrigger) 
		{
			// The collider can sit on a child object, so the AI controller is taken from the root.
			other.gameObject.transform.root.GetComponent<FF_DragAIController>().StopCar();
			if (RaceResult == "NoResult") {
				win = false;
				RaceResult = "Lose";

			}
		}
	}
	IEnumerator WinSound()
	{
		yield return new WaitForSeconds (1.5f);
		if (win) {
			GetComponent<AudioSource> ().clip = WinClip;
			GetComponent<AudioSource> ().Play();
		} else {
			GetComponent<AudioSource> ().clip = LoseClip;
			GetComponent<AudioSource> ().Play();
		}
	}
	IEnumerator HideMeter()
	{
		yield return new WaitForSeconds (1.0f);
		GameObject EngineAudio = GameObject.FindWithTag ("EngineAudio");
		EngineAudio.GetComponent<AudioSource> ().mute = true;
	}
	public void GetPos(int pos)
	{
		myPos = pos;
	}
	/// <summary>
	/// On Android the first finish, with no AdCount key, shows ShowBanner and stores 0. Later
	/// finishes show ShowBanner while the count goes 0→1→2→3. The next finish shows ShowUnityBanner
	/// and resets the count to 0.
	/// </summary>
	IEnumerator FinalScreen()
	{
		FinishMenu.SetActive (true);
        Camera.main.GetComponent<AudioSource>().mute = true;
		TitleMain.SetActive (true);
		yield return new WaitForSeconds (0.8f);
		if (Application.platform == RuntimePlatform.Android) {
			if (PlayerPrefs.HasKey ("AdCount")) {
				if (PlayerPrefs.GetInt ("AdCount") > 2) {
					FullScreenAd.GetComponent<AdManager> ().ShowUnityBanner ();
					PlayerPrefs.SetInt ("AdCount", 0);
				} else {
					FullScreenAd.GetComponent<AdManager> ().ShowBanner ();
					int adCount = PlayerPrefs.GetInt ("AdCount");
					PlayerPrefs.SetInt ("AdCount", adCount + 1);
				}
			} else {
				FullScreenAd.GetComponent<AdManager> ().ShowBanner ();
				PlayerPrefs.SetInt ("AdCount", 0);
			}
		}
		Totalbase.SetActive (true);
	}

	public void SaveScore()
	{
		int TotalMoney = PlayerPrefs.GetInt ("Money");
		TotalMoney += TotalEarnings;
		PlayerPrefs.SetInt ("Money", TotalMoney);

		int ModPoints = PlayerPrefs.GetInt ("ModPoints");
		ModPoints += DriftScore;
		PlayerPrefs.SetInt ("ModPoints", ModPoints);

		if (isGold && !AlreadyPlayed) {
			int TotalGold = PlayerPrefs.GetInt ("Gold");
			TotalGold += GoldAmount;
			PlayerPrefs.SetInt ("Gold", TotalGold);
		}

		GameManager.FromStory = true;
		if (win) {
			if (GameManager.GameType == "Mission" || GameManager.GameType == "TimeTrial") {
				int mission = PlayerPrefs.GetInt("CurrentMission");
				// Progress advances only when the saved mission has not passed this one: saved 3
				// with MissionIndex 3 becomes 4, while replaying index 1 leaves it at 3.
				if(mission <= GameManager.MissionIndex)
				{
					mission += 1;
					PlayerPrefs.SetInt("CurrentMission" , mission);
					PlayerPrefs.SetString (GameManager.MissionName, "Win");
				}
			}
			RewardScreen.SetActive (true);
			FinishMenu.SetActive (false);
		} else {
			// The target scene name is set in LoadLevel.LevelName before the Loading scene opens.
			LoadLevel.LevelName = "Garage";
			SceneManager.LoadScene ("Loading");
		}

	}
}
