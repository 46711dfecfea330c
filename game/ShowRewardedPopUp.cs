using System.Collections;
/// <summary>
/// Shows the rewarded menu after the button press effect.
/// </summary>
public class ShowRewardedPopUp : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject RewardedMenu;

	public UnityEngine.GameObject ButtonEffect;

	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		// Waits a sixth of the effect clip before opening the menu.
		yield return new UnityEngine.WaitForSeconds(ButtonEffect.GetComponent<UnityEngine.Animation>()["ButtonEffect"].length / 6f);
		RewardedMenu.SetActive(true);
	}
}
