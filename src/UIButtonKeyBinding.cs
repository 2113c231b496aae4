/*
 * Turns a key press into the OnPress and OnClick messages a click would send to this GameObject,
 * so the chosen key works the button. A keyCode of None turns the binding off.
 */
using UnityEngine;

/// <summary>
/// Similar to VisibilityBinding, but works with keys instead.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	public KeyCode keyCode;

	void Update ()
	{
		// Keys are ignored while NGUI reports that a text input has focus, so typing into a field
		// does not fire the button.
		if (!UICamera.inputHasFocus)
		{
			if (keyCode == KeyCode.None) return;

			if (Input.GetKeyDown(keyCode))
			{
				SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}
			// On release it sends OnPress(false) and then OnClick, the same order as a mouse
			// click.
			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
