// Stand-in for NGUI's widgets (UILabel, UISprite, UIButton, NGUITools) and a small UICamera that
// delivers the host's clicks and presses. Not NGUI's code: plain fields, nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
	public float fillAmount = 1f;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public Color hover;
	public Color pressed;
	public Color defaultColor;
}

public static class NGUITools
{
	/// <summary>Both ends are included.</summary>
	public static int RandomRange(int min, int max)
	{
		return min >= max ? min : Random.Range(min, max + 1);
	}
}

/// <summary>
/// Host side: a tap on a widget sends it OnPress(true), OnPress(false) and OnClick, unless its
/// collider is disabled or its UIButton is not enabled.
/// </summary>
public static class UICamera
{
	public static void Click(GameObject target)
	{
		if (!Reachable(target)) return;
		Press(target, true);
		Press(target, false);
		Host.Send(target, "OnClick", false, null, false);
	}

	public static void Press(GameObject target, bool pressed)
	{
		if (Reachable(target)) Host.Send(target, "OnPress", true, pressed, false);
	}

	static bool Reachable(GameObject target)
	{
		Collider collider = target.GetComponent<Collider>();
		UIButton button = target.GetComponent<UIButton>();
		return target.activeInHierarchy && (collider == null || collider.enabled) && (button == null || button.isEnabled);
	}
}
