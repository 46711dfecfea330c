using System.Collections;
/// <summary>
/// Opens the rim parts menu after the button effect and moves the camera to the rims.
/// </summary>
public class ShowRimMods : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject ModsMenu;

	public UnityEngine.GameObject RimModsMain;

	public UnityEngine.GameObject ButtonEffect;

	public BackButton backButton;

	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		// Short delay of one sixth of the effect clip before the swap.
		yield return new UnityEngine.WaitForSeconds(ButtonEffect.GetComponent<UnityEngine.Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		backButton.state = myState.atRimMods;
		// Reset so the move plays forward from its first frame.
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>()["CamToRimMods"].normalizedTime = 0f;
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>()["CamToRimMods"].speed = 1f;
		UnityEngine.Camera.main.GetComponent<UnityEngine.Animation>().Play("CamToRimMods");
		RimModsMain.SetActive(true);
	}
}
