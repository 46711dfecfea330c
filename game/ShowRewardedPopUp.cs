/*
 * Shows the button effect, waits a sixth of its clip length, then opens the rewarded menu; nothing
 * is hidden.
 */
using System.Collections;
using UnityEngine;
public class ShowRewardedPopUp : MonoBehaviour
{
	public GameObject RewardedMenu;

	public GameObject ButtonEffect;

	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		RewardedMenu.SetActive(true);
	}
}
