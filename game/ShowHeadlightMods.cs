using System.Collections;
/// <summary>
/// Opens the headlight parts menu after a short button effect and moves the camera there.
/// </summary>
public class ShowHeadlightMods : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject ModsMenu;

	public UnityEngine.GameObject HeadlightModsMain;

	public UnityEngine.GameObject ButtonEffect;

	public BackButton backButton;

	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		// Waits a sixth of the "ButtonEffect" clip so the press effect is seen before the menu
		// swaps.
		yield return new UnityEngine.WaitForSeconds(ButtonEffect.GetComponent<UnityEngine.Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		// The back button uses this state to know which menu to return from.
		backButton.state = myState.atHeadlightMods;
		// Rewinding and forcing speed 1 makes the camera move play forward from the start even if
		// it was last played in reverse.
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>()["CamToHeadlightMods"].normalizedTime = 0f;
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>()["CamToHeadlightMods"].speed = 1f;
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>().Play("CamToHeadlightMods");
		HeadlightModsMain.SetActive(true);
	}
}
