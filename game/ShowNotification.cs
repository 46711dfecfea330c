/*
 * Shows timed on-screen notices: a cops-avoided bonus that also adds score, and a damage amount.
 * Each coroutine turns its panel on, sets the label and turns it off after 1.5 s.
 */
using System.Collections;
using UnityEngine;
public class ShowNotification : MonoBehaviour
{
	public UILabel NotifyLabel;

	public GameObject @base;

	public bool isShowing;

	public ScoreManager scoreManager;

	public GameObject DamageBase;

	public int DamageAmount;

	public UILabel DamageLabel;

	public virtual IEnumerator CopsAvoided()
	{
		yield return new WaitForSeconds(0.2f);
		@base.SetActive(true);
		// The int overload of Random.Range excludes the upper bound, so the bonus is 425 to 544.
		int score = Random.Range(425, 545);
		NotifyLabel.text = "Cops Avoided + " + score;
		// The same random value is shown and added, so the text matches the score change.
		scoreManager.AddCops(score);
		yield return new WaitForSeconds(1.5f);
		@base.SetActive(false);
	}

	public virtual IEnumerator ShowDamage(int damage)
	{
		// DamageAmount keeps the last value passed in after the panel hides.
		DamageBase.SetActive(true);
		DamageAmount = damage;
		DamageLabel.text = "Damage  -" + DamageAmount.ToString();
		yield return new WaitForSeconds(1.5f);
		DamageBase.SetActive(false);
	}
}
