/*
 * Runs the drag race start: StartAnim plays three cutscene clips, then shows the race UI, unmutes
 * both engines and starts the StartRace countdown. StartRace may first pause for a tutorial step,
 * then steps through the countdown labels and, at zero, calls AutoLaunchCar, which starts the
 * timer, gives both cars control and runs StarterCam to attach the main camera to the car rig.
 * CheckTutorial and PassTut share the three pass flags, one pausing time and audio, the other
 * resuming them. During the race FixedUpdate compares the two progress fills to swing the camera
 * toward a leading enemy and back.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class Starter : MonoBehaviour {
	public int countMax;		//using for 3,2,1 and start
	private int countDown;		//using for 3,2,1 and start
	public GameObject[] LabelsObjs;	//using for 3,2,1 and start
	public GameObject[] UIContents;	//using for Bottom and Top Content 
	public bool Launched;	//using to check if player launched or not and calling CanControl on carcontroller
	public bool AutoLaunch;
	public GameObject Player;
	public GameObject Enemy;
	public GameObject[] LaunchedStatus;	//using for small UI command, BAD LAUNCHED, GOOD LAUNCHED, PERFECT LAUNCHED		
	public GameObject NosButton;	
	public GameObject GearButton;
	private int lauchMaxCount = 3;
	private int lauchCountDown;
	private int Status;
	public GameObject myMeter;
	
	public UISprite GasFill;
	private float StartRPM;
	public GameObject CamTarget;
	public GameObject CamPivot;
	public UISprite EnemyFill;
	public UISprite PlayerFill;
	public bool fillCheck;
	public bool leadcheck;
	public int myPos;
	public GameObject FininshLine;
	public AudioSource EngineAudio;
	public AudioSource EnemyEngineAudio;
	
	public RaceTimer UITimer;
	public GameObject[] Tutorial;
	private bool F_pass;
	private bool S_pass;
	private bool T_pass;
	public GameObject Dirtness;
	public GameObject PlayerCarEntry;
	public GameObject EnemyCarEntry;
	
	/// <summary>
	/// Fills references by tag at scene start, overwriting any set in the Inspector; the two audio
	/// lookups call GetComponent on the result, so objects with those tags must exist.
	/// </summary>
	public virtual void Start () {
		Player = GameObject.FindWithTag("Player");
		PlayerCarEntry = GameObject.FindWithTag("PlayerCarEntry");
		EnemyCarEntry = GameObject.FindWithTag("EnemyCarEntry");
		CamTarget=GameObject.FindWithTag("CameraTarget");
		CamPivot = GameObject.FindWithTag("CamPivot");
		Enemy = GameObject.FindWithTag("Enemy");
		EngineAudio = GameObject.FindWithTag("EngineAudio").GetComponent<AudioSource>();
		EnemyEngineAudio = GameObject.FindWithTag("EnemyAudio").GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// Handles one step per call: it hides the current tutorial step and unpauses. The first two
	/// steps show the next one after 4.2 s and 2.2 s of game time, and the third stores ShowTut so
	/// StartRace skips the tutorial on later runs.
	/// </summary>
	public virtual IEnumerator PassTut(){
		
		if (!F_pass){
			Tutorial[0].SetActive(false);
			Time.timeScale = 1;
			AudioListener.pause = false;
			F_pass = true;
			
			yield return new WaitForSeconds(4.2f);
			CheckTutorial();
		}
		
		else if (F_pass && !S_pass){
			Tutorial[1].SetActive(false);
			Time.timeScale = 1;
			AudioListener.pause = false;
			S_pass = true;
			
			yield return new WaitForSeconds(2.2f);
			CheckTutorial();
			
		}
		
		else if (F_pass && S_pass && !T_pass){
			Tutorial[2].SetActive(false);
			Time.timeScale = 1;
			AudioListener.pause = false;
			T_pass = true;
			PlayerPrefs.SetString("ShowTut","Done");
		}
		
	}
	
	/// <summary>
	/// With timeScale at zero, the countdown in StartRace stops at its next WaitForSeconds until
	/// PassTut sets it back to 1.
	/// </summary>
	public virtual void CheckTutorial(){
		if (!F_pass)
			Tutorial[0].SetActive(true);
		else if (F_pass && !S_pass)
			Tutorial[1].SetActive(true);
		else if (F_pass && S_pass && !T_pass)
			Tutorial[2].SetActive(true);
		
		Time.timeScale = 0;
		AudioListener.pause = true;
	}
	
	public virtual IEnumerator StartRace (){
		yield return new WaitForSeconds(1.3f);
		if (!(PlayerPrefs.HasKey("ShowTut")))
			CheckTutorial();
		
		// LabelsObjs needs countMax + 1 entries, one per value down to 0; with countMax 3, labels
		// 3, 2 and 1 each show with the camera FOV animation for a second, then label 0 shows and
		// the launch fires.
		countDown = countMax;
	while (countDown > -1){
		
		if (countDown == 0){
			
			LabelsObjs[countDown].SetActive(true);
			// Index 0 is the start signal: the meter is told the start happened and both cars are
			// launched at once.
			myMeter.SendMessage("StarterLaunched");
			AutoLaunchCar();
		}else{
		
			LabelsObjs[countDown].SetActive(true);
			
			Camera.main.GetComponent<Animation>()["CamStartFOV"].layer = 1;
			Camera.main.GetComponent<Animation>()["CamStartFOV"].speed=2f;
			Camera.main.GetComponent<Animation>().Play("CamStartFOV");
			
		}
		yield return new WaitForSeconds(1);
		LabelsObjs[countDown].SetActive(false);		
		countDown--;
		}
	}
	
	public virtual IEnumerator StartAnim (){
		PlayerCarEntry.GetComponent<AnimSpeed>().enabled=true;
		EnemyCarEntry.GetComponent<AnimSpeed>().enabled=true;
		
		GetComponent<Animation>()["CutSceneCam1"].speed=0.25f;
		GetComponent<Animation>().Play("CutSceneCam1");
		// Waits for the clip's real duration, which is its length divided by its playback speed,
		// so at 0.25 a 2 s clip takes 8 s.
		yield return new WaitForSeconds (( 1.0f / (0.25f)) * GetComponent<Animation>()["CutSceneCam1"].length );
		
		GetComponent<Animation>()["CutSceneCam2"].speed=0.5f;
		GetComponent<Animation>().Play("CutSceneCam2");
		yield return new WaitForSeconds (( 1.0f / (0.5f)) * GetComponent<Animation>()["CutSceneCam2"].length );
		
		GetComponent<Animation>()["CutSceneCam3"].speed=0.5f;
		GetComponent<Animation>().Play("CutSceneCam3");
		yield return new WaitForSeconds (( 1.0f / (0.5f)) * GetComponent<Animation>()["CutSceneCam3"].length );
		
		GetComponent<Animation>().Play("RaceCamIdle");
		EngineAudio.mute = false;
		EnemyEngineAudio.mute=false;
		for (int i = 0; i < UIContents.Length; i++)
		{
			UIContents[i].SetActive(true);
		}
		// The countdown begins only after the cutscene has finished and the UI is up.
		StartCoroutine(StartRace());
	}
	
	/// <summary>
	/// Marks the launch, hands control to both cars and stops the camera animation, then brings up
	/// the NOS and gear buttons 1.1 s later.
	/// </summary>
	public virtual IEnumerator Launch(){
		Debug.Log("UserLaunched");
		Launched=true;
		Player.SendMessage("EnableControls");
		Enemy.SendMessage("EnableControls");
		UIContents[0].SendMessage("ReverseAnim");
		Camera.main.GetComponent<Animation>().Stop();
		yield return new WaitForSeconds(1.1f);
		NosButton.SetActive(true);
		GearButton.SetActive(true);
	}
	
	/// <summary>
	/// Called when the countdown reaches zero; unlike Launch it also starts the race timer, hides
	/// UIContents[0] and moves the camera onto the car.
	/// </summary>
	public virtual void AutoLaunchCar(){
		Debug.Log("AutoLaunched");
		UITimer.StartNow();
		NosButton.SetActive(true);
		GearButton.SetActive(true);
		GetComponent<Animation>().Stop();
		Player.SendMessage("EnableControls");
		Enemy.SendMessage("EnableControls");
		UIContents[0].SendMessage("NoPress");
		UIContents[0].SetActive(false);
		StartCoroutine(StarterCam());
	}
	
	public virtual IEnumerator AiLaunch(){
		var delay = Random.Range(0.2f,0.7f);
		yield return new WaitForSeconds(delay);
	}
	
	public virtual IEnumerator StarterCam (){
		GetComponent<Animation>()["CamLookAt"].speed=1;
		Camera.main.GetComponent<Animation>().CrossFade("CamLookAt");
		yield return new WaitForSeconds ((1f /1) * GetComponent<Animation>()["CamLookAt"].length );
		
		// The order matters: the pivot is first zeroed under CamTarget, then the camera is moved
		// under the pivot, so it ends up following the car through CamTarget.
		Camera.main.transform.parent = CamTarget.transform;
		CamPivot.transform.parent = CamTarget.transform;
		CamPivot.transform.localRotation = Quaternion.identity;
		CamPivot.transform.localPosition = Vector3.zero;
		Camera.main.transform.parent = CamPivot.transform;
		
		CamPivot.GetComponent<AnimSpeed>().enabled = true;
		
		GetComponent<Animation>()["CamToCar"].speed=0.8f;
		Camera.main.GetComponent<Animation>().CrossFade("CamToCar");
		yield return new WaitForSeconds ((1f /0.8f) * GetComponent<Animation>()["CamToCar"].length );
		// Clearing fillCheck here re-arms the enemy-lead camera check in FixedUpdate once the
		// camera has settled on the car.
		fillCheck=false;
	}
	
	/// <summary>
	/// fillCheck and leadcheck let each swing fire once: when the enemy fill leads by more than
	/// 0.02, for example 0.40 against 0.35, the camera cross-fades to CamOnEnemy. Once the player's
	/// fill plus 0.02 passes the enemy's, the same clip plays backwards to swing back. Neither
	/// branch fires once the player fill reaches 0.75.
	/// </summary>
	public void FixedUpdate(){
		if (EnemyFill.fillAmount > (PlayerFill.fillAmount+0.02f) && (fillCheck == false) && (PlayerFill.fillAmount < 0.75f)){
			
			GetComponent<Animation>()["CamOnEnemy"].speed=0.8f;
			Camera.main.GetComponent<Animation>().CrossFade("CamOnEnemy");
			fillCheck = true;
			leadcheck=true;
		}
		
		else if (EnemyFill.fillAmount < (PlayerFill.fillAmount+0.02f) && (leadcheck==true) && (PlayerFill.fillAmount < 0.75f)){

			GetComponent<Animation>()["CamOnEnemy"].normalizedTime=1;
			GetComponent<Animation>()["CamOnEnemy"].speed=-0.8f;
			Camera.main.GetComponent<Animation>().CrossFade("CamOnEnemy");
			fillCheck = false;			
			leadcheck=false;
		}
	}
}
