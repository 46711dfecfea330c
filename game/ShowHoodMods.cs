using System.Collections;
/// <summary>
/// Opens the hood parts menu after the button effect and moves the camera to the hood.
/// </summary>
public class ShowHoodMods : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject ModsMenu;

	public UnityEngine.GameObject HoodModsMain;

	public UnityEngine.GameObject ButtonEffect;

	public BackButton backButton;

	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		// One sixth of the effect clip length is the delay before the menus switch.
		yield return new UnityEngine.WaitForSeconds(ButtonEffect.GetComponent<UnityEngine.Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		backButton.state = myState.atHoodMods;
		// Reset to time 0 and speed 1 so the move always plays forward from its start.
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>()["CamToHoodMods"].normalizedTime = 0f;
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>()["CamToHoodMods"].speed = 1f;
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>().Play("CamToHoodMods");
		HoodModsMain.SetActive(true);
	}
}
