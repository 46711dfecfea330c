using System.Collections;
using UnityEngine;

/// <summary>
/// The rival's rev meter. After StarterLaunched the fill climbs as MeterScript's does after launch,
/// at the rival's MeterUp; ShiftNow drops it for a short shift; once RaceEnded it falls at MeterSpeed.
/// FF_DragAIController shifts on its GasFill.
/// </summary>
public class EnemyMeterScript : MonoBehaviour {

  public UISprite GasFill;
  public FF_DragAIController Enemy;
  public float MeterSpeed = 0.7f;
  public float ShiftDownSpeed = 150.0f;
  public float shiftDelay = 0.25f;
  public float fill_diff = 0.003475f;
  public bool launched;
  public bool changingGear;
  public bool RaceEnded;
  private float RPMNeedleRotation;

  void Start() {
    Enemy = GameObject.FindWithTag("Enemy").GetComponent<FF_DragAIController>();
  }

  void Update() {
    if (!launched) {
      return;
    }
    if (RaceEnded) {
      if (GasFill.fillAmount > 0.2f) {
        RPMNeedleRotation -= MeterSpeed * Time.deltaTime;
      }
    } else if (changingGear) {
      if (GasFill.fillAmount > 0.2f) {
        RPMNeedleRotation -= ShiftDownSpeed * Time.deltaTime;
      }
    } else if (GasFill.fillAmount < 0.79f) {
      RPMNeedleRotation += Enemy.MeterUp * Time.deltaTime;
    }
    GasFill.fillAmount = 0.2f + (RPMNeedleRotation * fill_diff);
  }

  public void StarterLaunched() {
    launched = true;
  }

  public void ShiftNow(int gear) {
    StartCoroutine(ShiftGears());
  }

  IEnumerator ShiftGears() {
    changingGear = true;
    yield return new WaitForSeconds(shiftDelay);
    changingGear = false;
  }
}
