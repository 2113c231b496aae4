/*
 * Holds a button-message reference and an inspector-assigned balloon message, and its Unity
 * callbacks and helper have empty bodies.
 */
using UnityEngine;

public class RHUI_CharacterButtonActive : MonoBehaviour
{
	private RHUI_CharacterSelectButtonMessage btnMessage = null;
	public RHUI_WordBallonMessage ballonMessage = null;

	void Start ()
	{
	}

	void OnEnable ()
	{
	}

	private void ActiveButtonMessage(bool isEnabled)
	{
	}
}
