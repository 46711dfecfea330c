using System.Collections;
/// <summary>
/// Opens the scoop parts menu after the button effect and moves the camera to it.
/// </summary>
public class ShowScoopMods : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject ModsMenu;

	public UnityEngine.GameObject ScoopModsMain;

	public UnityEngine.GameObject ButtonEffect;

	public BackButton backButton;

	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		// Waits one sixth of the effect clip so the press shows before the switch.
		yield return new UnityEngine.WaitForSeconds(ButtonEffect.GetComponent<UnityEngine.Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		backButton.state = myState.atScoopMods;
		// Reset to the start at speed 1 so the camera move plays forward.
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>()["CamToScoopMods"].normalizedTime = 0f;
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>()["CamToScoopMods"].speed = 1f;
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>().Play("CamToScoopMods");
		ScoopModsMain.SetActive(true);
	}
}
