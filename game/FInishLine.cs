/*
 * Ends a race when a car enters this trigger. Start copies mission settings from GameManager and
 * shows the mode's target UI, and FindPlayers picks up the cars by tag four seconds later. When
 * the player car arrives, OnTriggerEnter stops the timer, decides the result by game mode, fills
 * the finish menu from ScoreManager, takes control away and shows the menu, with an Android-only
 * ad step. SaveScore then writes the earnings to PlayerPrefs and either opens the reward screen or
 * loads another scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[System.Serializable]
public class FInishLine : MonoBehaviour {
	public GameObject PlayerCar;
	public GameObject EnemyCar;
	public GameObject MainCam;
	public bool Win;
	public bool lose;
	public GameObject FinishMenu;
	public UILabel FinishTitle;
	public GameObject TitleMain;
	public int myBonus;
	public int CopScore;
	public int DriftScore;
	public UILabel BonusLabel;
	public UILabel CopsLabel;
	public UILabel DriftLabel;
	public ScoreManager scoreManager;
	public int TotalEarnings;
	public UILabel TotalLabel;
	public UILabel ModsLabel;
	public GameObject Totalbase;
	public GameObject RewardScreen;	
	public int MissionTime;
	public int CurrentMissionTime;
	public UILabel MissionTimeLabel;
	public RaceTimer TimerObj;
	public GameObject TargetTimerBase;
	public int PlayerHealth;
	public int TargetHealth;
	public GameObject CarHealthBase;
	public bool isGold;
	public int GoldAmount;
	public GameObject GoldBase;
	public UILabel GoldLabel;
	public bool AlreadyPlayed;
	public AudioClip WinClip;
	public AudioClip LoseClip;
	public AudioSource audioSource;
	public GameObject FullScreenAd;
	
	public virtual void Start (){
		StartCoroutine(FindPlayers());
		
		// isGold and AlreadyPlayed are copied once here and later decide whether gold is shown and
		// saved.
		isGold = GameManager.isGold;
		AlreadyPlayed = GameManager.AlreadyPlayed;
		
		if (GameManager.GameType == "TimeTrial"){
			MissionTime = GameManager.MissionTime;
			MissionTimeLabel.text = GameManager.MissionTimeLabel;
			TargetTimerBase.SetActive(true);
			
		}
		
		if (GameManager.GameType == "Delivery")
			CarHealthBase.SetActive(true);
		
		
		FullScreenAd = GameObject.Find("Interstitial Ad");
	}
	
	/// <summary>
	/// The result starts from lose, which an earlier enemy arrival may already have set; TimeTrial
	/// sets only Win or lose, and only Delivery clears both, so in other modes the player wins
	/// unless the enemy crossed first.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "PlayerCar"){
			TimerObj.StopTimer();
			CurrentMissionTime = TimerObj.TimeMiliSec;
			if (GameManager.GameType == "TimeTrial"){
				// The timer's milliseconds are compared directly with the target, so 45000 against
				// 50000 wins and a tie loses.
				if (CurrentMissionTime < GameManager.MissionTime)
					Win = true;
				else
					lose = true;
			}
			
			if (GameManager.GameType == "Delivery"){
				PlayerHealth = PlayerCar.GetComponent<DeliveryDamage>().Damage;
				TargetHealth = GameManager.DeliveryHealth;
				// The car's Damage value must reach DeliveryHealth: 60 against 70 fails, 70 or
				// more succeeds.
				if (PlayerHealth < TargetHealth){
					lose = true;
					Win = false;
				}else{
					lose = false;
					Win = true;
				}
			}
			
			if (lose == false){
				if (isGold && !AlreadyPlayed){
					GoldAmount = scoreManager.GoldAmount;
					GoldLabel.text = GoldAmount.ToString();
				}				
				audioSource.clip = WinClip;
				audioSource.Play();
				Win = true;
				myBonus = scoreManager.myBonus;
				BonusLabel.text = myBonus.ToString();
				CopScore = scoreManager.CopScore;
				CopsLabel.text = CopScore.ToString();
				DriftScore = scoreManager.DriftScore;
				DriftLabel.text = DriftScore.ToString();
				// Earnings are bonus plus cop score; the drift score is shown separately as mod
				// points and saved apart by SaveScore.
				TotalEarnings = myBonus + CopScore;
				ModsLabel.text = DriftScore.ToString();
				TotalLabel.text = TotalEarnings.ToString();
				FinishTitle.text = "SUCCESS";
			}else{
				Win = false;
				audioSource.clip = LoseClip;
				audioSource.Play();
				// A loss zeroes the bonus but still pays out the cop score.
				myBonus = 0;
				BonusLabel.text = myBonus.ToString();
				CopScore = scoreManager.CopScore;
				CopsLabel.text = CopScore.ToString();
				DriftScore = scoreManager.DriftScore;
				DriftLabel.text = DriftScore.ToString();
				TotalEarnings = myBonus + CopScore;
				ModsLabel.text = DriftScore.ToString();
				TotalLabel.text = TotalEarnings.ToString();
				FinishTitle.text = "FAILED";
			}
			
			// Freezes the player car and camera before the menu appears; the two half-second waits
			// stagger the menu and its title.
			PlayerCar.GetComponent<RCC_CarControllerV3>().canControl = false;
			PlayerCar.GetComponent<CarResetAndWrongWay>().enabled=false;
			MainCam.GetComponent<RCC_Camera>().enabled=false;
			MainCam.GetComponent<AudioSource>().mute=true;
			FinishMenu.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			TitleMain.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			if (Application.platform == RuntimePlatform.Android){
				//AN Ad Count
				if (PlayerPrefs.HasKey("AdCount"))
				{
					// With the counter created at 0, counts 0 to 3 each show ShowBanner and add
					// one; the next finish sees 4, shows ShowUnityBanner and resets to 0, so that
					// call comes every fifth finish after the first.
					if (PlayerPrefs.GetInt("AdCount") > 3)
					{
						FullScreenAd.SendMessage("ShowUnityBanner");
						PlayerPrefs.SetInt("AdCount", 0);
					}
					else{
						FullScreenAd.SendMessage("ShowBanner");
						int Adcount = PlayerPrefs.GetInt("AdCount");
						PlayerPrefs.SetInt("AdCount", Adcount+1);
					}
				}else{
					FullScreenAd.SendMessage("ShowBanner");
					PlayerPrefs.SetInt("AdCount", 0);
				}
				
			}
			
			GoldBase.SetActive(true);	
			Totalbase.SetActive(true);
			
		}else if (other.gameObject.tag == "EnemyCar"){
			
			// The enemy finishing first marks the race lost for the later player arrival; no menu
			// or scoring happens here.
			lose=true;
			EnemyCar.GetComponent<RCC_CarControllerV3>().canControl = false;
		}
	}
	
	public virtual IEnumerator FindPlayers(){
		// PlayerCar and EnemyCar stay unset until this four-second wait ends, and OnTriggerEnter
		// uses them directly.
		yield return new WaitForSeconds(4);
		PlayerCar = GameObject.FindWithTag("Player");
		EnemyCar = GameObject.FindWithTag("Enemy");
	}
	
	/// <summary>
	/// Runs for wins and losses alike: money and mod points are always added, and gold is added
	/// only for a gold race not already played.
	/// </summary>
	public virtual void SaveScore(){
		//Save Money
		int Money = PlayerPrefs.GetInt("Money");
		Money = Money + TotalEarnings;
		PlayerPrefs.SetInt("Money", Money);
		
		//Save Mod Points
		int ModPoints= PlayerPrefs.GetInt("ModPoints");
		ModPoints = ModPoints + DriftScore;
		PlayerPrefs.SetInt("ModPoints", ModPoints);
		
		if (isGold && !AlreadyPlayed){
			int Gold = PlayerPrefs.GetInt("Gold");
			Gold += GoldAmount;
			PlayerPrefs.SetInt("Gold", Gold);
		}
		
		if (Win){
			if (GameManager.GameType == "Mission" || GameManager.GameType == "TimeTrial" || GameManager.GameType == "Delivery"){
				int CurrentMission = PlayerPrefs.GetInt("CurrentMission");
				// Progress advances only when this mission is at or beyond the saved one: with
				// CurrentMission 5, replaying MissionIndex 3 changes nothing, while MissionIndex 5
				// moves it to 6 and records the mission name as won.
				if (CurrentMission <= GameManager.MissionIndex){
					CurrentMission +=1;
					PlayerPrefs.SetInt("CurrentMission", CurrentMission);
					PlayerPrefs.SetString(GameManager.MissionName,"Win");
				}
				
				GameManager.FromStory = true;
			}
			
			if (GameManager.GameType == "Welcome")
				PlayerPrefs.SetString("Welcome","Done");
			
			RewardScreen.SetActive(true);
			FinishMenu.SetActive(false);
		}else if (GameManager.GameType == "Welcome"){
			LoadLevel.LevelName=Application.loadedLevelName;
			SceneManager.LoadScene("Loading");
		}else{
			GameManager.FromStory = true;
			LoadLevel.LevelName="Garage";
			SceneManager.LoadScene("Loading");
		}
	}
}
