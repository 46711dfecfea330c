using System.Collections;
/// <summary>
/// Opens the roof spoiler parts menu after the button effect and moves the camera to it.
/// </summary>
public class ShowRSpoilerMods : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject ModsMenu;

	public UnityEngine.GameObject RSpoilerModsMain;

	public UnityEngine.GameObject ButtonEffect;

	public BackButton backButton;

	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		// Delay is a sixth of the effect clip so the press is visible first.
		yield return new UnityEngine.WaitForSeconds(ButtonEffect.GetComponent<UnityEngine.Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		backButton.state = myState.atRSpoilerMods;
		// Rewind and speed 1 make the camera move play forward from the start.
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>()["CamToRSpoilerMods"].normalizedTime = 0f;
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>()["CamToRSpoilerMods"].speed = 1f;
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>().Play("CamToRSpoilerMods");
		RSpoilerModsMain.SetActive(true);
	}
}
