/*
 * Makes a one-shot nitro button. The first click while the player car moves sets StartNos and the
 * car's NosStarted. FixedUpdate then drains the Fillbar with the meter's nitro effect on, and near
 * 0.149 it clears both flags, resets the meter and disables this object.
 */
using UnityEngine;

public class FF_NosButton : MonoBehaviour {

	private bool Clicked;
	public FF_DragCarController Player;
	private float nosLevel;
	public UISprite Fillbar;
	public float FillSpeed = 0.15f;
	public bool StartNos;
	public GameObject NosEffect;
	public MeterScript myMeter;
	public AudioClip NosAudio;
	// Use this for initialization
	void Awake () {

		Player = GameObject.FindWithTag ("Player").GetComponent<FF_DragCarController> ();
		nosLevel = Player.NosLevel;
	}
	void OnClick()
	{
		// Clicked makes the button usable only once per race.
		if (Player.move && !Clicked) {
			StartNos = true;
			NosEffect.SetActive (true);
			GetComponent<Animation> ()["NosClick"].speed = 1.5f;
			GetComponent<Animation> ().Play ("NosClick");
			GetComponent<AudioSource> ().PlayOneShot(NosAudio);
			Clicked = true;
			Player.NosStarted = true;
			Debug.Log ("Clicked");
		}
	}
	void FixedUpdate()
	{
		// With FillSpeed 0.15, a full bar lasts about (1 - 0.149) / 0.15 ≈ 5.7 seconds.
		if (StartNos && Fillbar.fillAmount > 0.148f) {
			myMeter.NosMultiplier = 1.01f;
			myMeter.NOS_Effect ();
			Fillbar.fillAmount -= (FillSpeed * Time.deltaTime);
			if (Fillbar.fillAmount < 0.149) {
				StartNos = false;
                NosEffect.SetActive(false);
                Player.NosStarted = false;
				GetComponent<AudioSource> ().mute = true;
				myMeter.NosMultiplier = 1;
				myMeter.NOS_Effect ();
                gameObject.SetActive(false);

            }
		}
	}
}
