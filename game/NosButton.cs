using UnityEngine;
using System.Collections;

/// <summary>
/// The street race's nitro bar, refilled over race time once the race starts.
/// </summary>
[System.Serializable]
public class NosButton : MonoBehaviour {
	public UISprite NosBar;
	public float RegenSpeed = 0.05f;

	public IEnumerator InitRegen () {
		while (true) {
			NosBar.fillAmount += RegenSpeed * Time.deltaTime;
			if (NosBar.fillAmount > 1f)
				NosBar.fillAmount = 1f;
			yield return null;
		}
	}
}
