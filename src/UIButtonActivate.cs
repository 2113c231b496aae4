/*
 * On an NGUI click, sets the target object active or inactive to match state, and does nothing
 * when no target is assigned.
 */
using UnityEngine;

/// <summary>
/// Very simple script that lets you activate another object on click.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	/// <summary>
	/// Object whose state will be activated upon click.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// New state for the target object.
	/// </summary>

	public bool state = true;

	void OnClick ()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}
