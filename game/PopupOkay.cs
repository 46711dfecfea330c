using UnityEngine;

/// <summary>
/// The popup's OK button: brings BackMenu back; a CloseButton on the same object closes the popup.
/// </summary>
[System.Serializable]
public class PopupOkay : MonoBehaviour {
	public GameObject BackMenu;

	public void OnClick () {
		BackMenu.SetActive(true);
	}
}
