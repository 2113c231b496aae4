/*
 * Extends UIButtonColor so that a button's enabled state is the enabled flag of its collider.
 * Turning it off tweens the tween target to disabledColor and makes hover and press calls do
 * nothing. Turning it back on restores the base defaultColor.
 */
using UnityEngine;

/// <summary>
/// Very simple script that lets you disable or enable a button at will.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	/// <summary>
	/// Color used by a disabled button.
	/// </summary>

	public Color disabledColor = Color.grey;

	protected override void OnEnable ()
	{
		if (isEnabled)
		{
			// When the object is enabled, buttons should act normal
			base.OnEnable();
		}
		else
		{
			// When the object gets disabled while we're still hovering, the button would get stuck in a hover state
			// This is a very crude method of fixing this issue, if you have a better one, let me know on my forum please!
			UpdateColor(false, true);
		}
	}

	/// <summary>
	/// Toggle the enabled state of the button.
	/// </summary>

	public bool isEnabled
	{
		get
		{
			// A button with no collider counts as disabled.
			Collider c = collider;
			return c && c.enabled;
		}
		set
		{
			Collider c = collider;
			// With no collider, setting the state does nothing, not even a color change.
			if (!c) return;

			// Acts only on a real change, so setting the same value again does not restart the
			// color tween.
			if (c.enabled != value)
			{
				c.enabled = value;
				UpdateColor(value, false);
			}
		}
	}

	/// <summary>
	/// Update the button's color.
	/// </summary>

	public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		if (tweenTarget)
		{
			// Makes sure the base Init has run, guarded by mStarted, before defaultColor is read
			// below.
			if (!mStarted)
			{
				mStarted = true;
				Init();
			}

			Color c = shouldBeEnabled ? defaultColor : disabledColor;
			// Tweens to the target color over 0.15 seconds, and when immediate is true it sets the
			// final color at once and disables the tween so nothing animates.
			TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);
			if (immediate)
			{
				tc.color = c;
				tc.enabled = false;
			}
		}
	}

	/// <summary>
	/// Override version of the function, as we don't want the buttons to go back to normal on disable, but rather stay as they are.
	/// </summary>

	public override void OnHover (bool isOver) { if (isEnabled) base.OnHover(isOver); }

	/// <summary>
	/// Override version of the function, as we don't want the buttons to go back to normal on disable, but rather stay as they are.
	/// </summary>

	public override void OnPress (bool isPressed) { if (isEnabled) base.OnPress(isPressed); }
}
