/*
 * Drives a drag-race tachometer: each frame Update moves a needle angle up or down by a speed
 * times frame time, maps the angle to a fill bar, and colours the bar by shift band. Before
 * launch, padelShift raises the needle at MeterStartSpeed, which is the car's MaxSpeed. After
 * StarterLaunched it uses MeterSpeed, which ShiftGears sets per gear. StarterLaunched and ShiftNow
 * grade each shift from the bar colour, notify the car and send a score to ScoreManager. Update
 * and the coroutines share isAccel, changingGear and MeterSpeed, and the coroutines toggle them on
 * timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeterScript : MonoBehaviour {
  //Check this bool if you are checking Accel to RPM
  public bool isAccel;

  public UISprite GasFill;
  public Transform Needle;
  public float MeterSpeed = 0.7f;
  //How fast the needle rotates up before shifting. The RPM speed.
  private float MeterStartSpeed = 130.0f;
  //How ast the Needle rotates down after shifting. Clutch time.
  private float MeterDownSpeed = 70.0f;
  public float MeterUpSpeed = 70.0f;
  private float shiftDown = 0.18f;

  /// <summary>
  /// Needle angle in degrees; fill = 0.2 + angle × fill_diff, so 0 gives 0.2 and about 170 gives
  /// the 0.79 cap.
  /// </summary>
  public float RPMNeedleRotation;
  private float ShiftUp;
  public float shiftDelay = 0.4f;

  public bool launched;
  public int currentGear = 0;
  public bool isTriggered;
  public UILabel GearLabel;
  public bool changingGear;
  public bool padelShift;
  public float NosMultiplier = 0.5f;
  private FF_DragCarController Player;

  /// <summary>
  /// Indexes 0, 1 and 2 are the early, perfect and late bands; the colour left on GasFill is what
  /// grades a shift, and if two entries are equal the lower index wins.
  /// </summary>
  public Color[]
    FillColors; //Fill bar colors for shifting.

  public GameObject[] ShiftUI; //0-early 1-perfect 2-late feedback popup UI

  public bool RaceEnded;

  private bool gearsEnd;


  public float fill_diff = 0.003475f;

  public GameObject GearButton;
  public GameObject NOS_Button;
  public GameObject Launch_Zone, End_Zone;
  public UISprite Top_Glow;
  public GameObject HandbrakeGlow;

  //Timer
  public UILabel Timer;
  public GameObject ScoreManager;
  /// <summary>
  /// Needs an object tagged Player with FF_DragCarController, whose MeterUp and MaxSpeed replace
  /// the inspector values of MeterUpSpeed and MeterStartSpeed.
  /// </summary>
  void Start() {
    Player = GameObject.FindWithTag("Player").GetComponent<FF_DragCarController>();


    MeterUpSpeed = Player.MeterUp;
    MeterStartSpeed = Player.MaxSpeed;
  }



  void Update() {
    // Fifth gear is the last; gearsEnd makes this button shutdown run once.
    if (currentGear == 5 && !gearsEnd) {
      GearButton.SetActive(false);
      GearButton.GetComponent<FF_ShiftGear>().Notclicable = true;

      gearsEnd = true;
    }



    if (!launched) {
      if (isAccel && padelShift) {
        // Rise stops at fill 0.79; in (0.786, 0.79) Triggered briefly clears isAccel, so the
        // needle dips and climbs again at the limiter.
        if (GasFill.fillAmount < 0.79f) {
          if ((GasFill.fillAmount > 0.786f && GasFill.fillAmount < 0.79f && padelShift)) {
            isTriggered = true;
            StartCoroutine("Triggered");
          }

          RPMNeedleRotation += MeterStartSpeed * Time.deltaTime;
          Needle.eulerAngles = new Vector3(Needle.eulerAngles.x,
                                           Needle.eulerAngles.y,
                                           -RPMNeedleRotation);
          GasFill.fillAmount = 0.2f + (RPMNeedleRotation * fill_diff);
        }
      } else {
        if (GasFill.fillAmount > 0.2f) {
          isTriggered = false;
          RPMNeedleRotation -= MeterDownSpeed * Time.deltaTime;
          Needle.eulerAngles = new Vector3(Needle.eulerAngles.x,
                                           Needle.eulerAngles.y,
                                           -RPMNeedleRotation);
          GasFill.fillAmount = 0.2f + (RPMNeedleRotation * fill_diff);
        }
      }

      // Launch bands: (0.513, 0.535) early with glow, (0.535, 0.574) perfect, above 0.574 late.
      // Below them the glow hides but the colour stays, so a launch there is graded by the last
      // colour; a fill exactly on a boundary matches no band.
      if (GasFill.fillAmount > 0.513f && GasFill.fillAmount < 0.535f) {
        Top_Glow.gameObject.SetActive(true);
        GasFill.color = FillColors[0];
        Top_Glow.color = FillColors[0];
      } else if (GasFill.fillAmount > 0.535f && GasFill.fillAmount < 0.574f) {
        GasFill.color = FillColors[1];
        Top_Glow.color = FillColors[1];
      } else if (GasFill.fillAmount > 0.574f) {
        GasFill.color = FillColors[2];
        Top_Glow.color = FillColors[2];
      } else {
        Top_Glow.gameObject.SetActive(false);
      }
    }


    if (launched) {
      // While changingGear is set by ShiftGears, or after RaceEnded, the needle falls; MeterSpeed
      // sets both the rise and the fall rate here.
      if (isAccel && !changingGear && !RaceEnded) {
        if (GasFill.fillAmount < 0.79f) {
          if ((GasFill.fillAmount > 0.786f && GasFill.fillAmount < 0.79f && !RaceEnded)) {
            isTriggered = true;
            StartCoroutine("Triggered");
          }

          RPMNeedleRotation += MeterSpeed * Time.deltaTime;
          Needle.eulerAngles = new Vector3(Needle.eulerAngles.x,
                                           Needle.eulerAngles.y,
                                           -RPMNeedleRotation);
          GasFill.fillAmount = 0.2f + (RPMNeedleRotation * fill_diff);
        }
      } else {
        if (GasFill.fillAmount > 0.2f) {
          RPMNeedleRotation -= MeterSpeed * Time.deltaTime;
          Needle.eulerAngles = new Vector3(Needle.eulerAngles.x,
                                           Needle.eulerAngles.y,
                                           -RPMNeedleRotation);
          GasFill.fillAmount = 0.2f + (RPMNeedleRotation * fill_diff);
        }
      }

      // Shift bands: (0.662, 0.731) early, (0.7314, 0.76) perfect, above 0.76 late.
      if (GasFill.fillAmount > 0.662f && GasFill.fillAmount < 0.731f) {
        Top_Glow.gameObject.SetActive(true);
        Top_Glow.color = FillColors[0];
        GasFill.color = FillColors[0];
      } else if (GasFill.fillAmount > 0.7314f && GasFill.fillAmount < 0.76f) {
        GasFill.color = FillColors[1];
        Top_Glow.color = FillColors[1];
      } else if (GasFill.fillAmount > 0.76f) {
        GasFill.color = FillColors[2];
        Top_Glow.color = FillColors[2];
      } else {
        Top_Glow.gameObject.SetActive(false);
      }
    }
  }

  /// <summary>
  /// CalculateStartShift runs up to its first yield inside StartCoroutine, so it grades the launch
  /// before the last line resets the colour to early. currentGear must be 1 before ShiftGears
  /// starts so the launch branch runs.
  /// </summary>
  public void StarterLaunched() {
    padelShift = false;
    currentGear = 1;
    Launch_Zone.SetActive(false);
    End_Zone.SetActive(true);
    StopCoroutine("Triggered");
    isTriggered = false;
    isAccel = false;
    launched = true;
    StartCoroutine(CalculateStartShift());
    GearLabel.text = currentGear.ToString();
    StartCoroutine(ShiftGears());
    GasFill.color = FillColors[0];
  }


  /// <summary>
  /// CalculateShift starts first so it reads the colour at the moment of the shift. ShiftUp comes
  /// from the old shiftDelay, e.g. 0.4 − 0.29 = 0.11.
  /// </summary>
  public void ShiftNow(int gear) {
    isAccel = false;
    StartCoroutine(CalculateShift());
    currentGear = gear;
    ShiftUp = shiftDelay - 0.29f;
    GearLabel.text = currentGear.ToString();
    StartCoroutine(ShiftGears());
  }

  /// <summary>
  /// Keeps changingGear true while isAccel blinks off, on, off, on with HandbrakeGlow mirroring it,
  /// so Update only lowers the needle at the temporary MeterSpeed. Gear 1 waits 0.1 s below fill
  /// 0.65 or 0.25 s otherwise, falls at 180, then climbs at 45. Later gears wait a random 0.22–0.32
  /// s at 150, then climb at MeterUpSpeed.
  /// </summary>
  IEnumerator ShiftGears() {
    changingGear = true;
    if (currentGear == 1) {
      if (GasFill.fillAmount < 0.65f) {
        shiftDelay = 0.1f;
      } else {
        shiftDelay = 0.25f;
      }

      MeterSpeed = 180;

      HandbrakeGlow.SetActive(true);
      yield return new WaitForSeconds(shiftDelay);

      isAccel = true;
      HandbrakeGlow.SetActive(false);

      yield return new WaitForSeconds(0.1f);
      isAccel = false;
      HandbrakeGlow.SetActive(true);

      yield return new WaitForSeconds(0.1f);
      HandbrakeGlow.SetActive(false);

      isAccel = true;

      MeterSpeed = 45;


      changingGear = false;
    } else {
      MeterSpeed = 150;
      shiftDelay = Random.Range(0.22f, 0.32f);

      HandbrakeGlow.SetActive(true);
      yield return new WaitForSeconds(shiftDelay);

      isAccel = true;
      HandbrakeGlow.SetActive(false);

      yield return new WaitForSeconds(0.05f);
      isAccel = false;
      HandbrakeGlow.SetActive(true);

      yield return new WaitForSeconds(0.05f);
      HandbrakeGlow.SetActive(false);

      isAccel = true;
      // ShiftUp only sets the shiftDelay seen between shifts; the next wait draws a new random
      // value.
      shiftDelay = ShiftUp;
      MeterSpeed = MeterUpSpeed;

      changingGear = false;
    }
  }

  /// <summary>
  /// Reads isTriggered and RaceEnded once at start, then after 0.02 s clears isAccel for 0.02 s
  /// with HandbrakeGlow lit.
  /// </summary>
  IEnumerator Triggered() {
    if (isTriggered && !RaceEnded) {
      yield return new WaitForSeconds(0.02f);

      HandbrakeGlow.SetActive(true);
      isAccel = false;

      yield return new WaitForSeconds(0.02f);
      HandbrakeGlow.SetActive(false);
      isAccel = true;
    }
  }

  /// <summary>
  /// Hides all popups, then grades by exact colour match and sends AddCops: early 225, perfect 450,
  /// late 115. Late sends at once, the others after the 1.8 s popup; a colour matching no entry
  /// gives no grade.
  /// </summary>
  IEnumerator CalculateShift() {
    for (int i = 0; i < ShiftUI.Length; i++) {
      ShiftUI[i].SetActive(false);
    }

    if (GasFill.color == FillColors[0]) {
      ShiftUI[0].SetActive(true);
      Player.EarlyShift();
      yield return new WaitForSeconds(1.8f);
      ShiftUI[0].SetActive(false);
      ScoreManager.SendMessage("AddCops", 225);
    } else if (GasFill.color == FillColors[1]) {
      ShiftUI[1].SetActive(true);
      Player.PerfectShift();
      yield return new WaitForSeconds(1.8f);
      ShiftUI[1].SetActive(false);
      ScoreManager.SendMessage("AddCops", 450);
    } else if (GasFill.color == FillColors[2]) {
      ShiftUI[2].SetActive(true);
      ScoreManager.SendMessage("AddCops", 115);
      Player.LateShift();
      yield return new WaitForSeconds(1.8f);
      ShiftUI[2].SetActive(false);
    }
  }

  /// <summary>
  /// Same grading for the launch, with 1.5 s popups and scores of 25, 50 and 15.
  /// </summary>
  IEnumerator CalculateStartShift() {
    for (int i = 0; i < ShiftUI.Length; i++) {
      ShiftUI[i].SetActive(false);
    }

    if (GasFill.color == FillColors[0]) {
      Player.EarlyShift();
      ShiftUI[0].SetActive(true);
      yield return new WaitForSeconds(1.5f);
      ShiftUI[0].SetActive(false);
      ScoreManager.SendMessage("AddCops", 25);
    } else if (GasFill.color == FillColors[1]) {
      Player.PerfectShift();
      ShiftUI[1].SetActive(true);
      yield return new WaitForSeconds(1.5f);
      ShiftUI[1].SetActive(false);
      ScoreManager.SendMessage("AddCops", 50);
    } else if (GasFill.color == FillColors[2]) {
      Player.LateShift();
      ScoreManager.SendMessage("AddCops", 15);
      ShiftUI[2].SetActive(true);
      yield return new WaitForSeconds(1.5f);
      ShiftUI[2].SetActive(false);
    }
  }

  /// <summary>
  /// Scales the current rate, e.g. 70 × 0.5 = 35, slowing both rise and fall after launch until
  /// ShiftGears next sets MeterSpeed.
  /// </summary>
  public void NOS_Effect() {
    MeterSpeed = MeterSpeed * NosMultiplier;
  }

  public void RaceEnd() {
    StopCoroutine("Triggered");
  }
}
