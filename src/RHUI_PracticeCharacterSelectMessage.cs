/*
 * Adds a target object field; its OnEnable and OnClick handlers are empty.
 */
using UnityEngine;

public class RHUI_PracticeCharacterSelectMessage : RHUI_CharacterSelectButtonMessage
{
    public GameObject target;

    void OnEnable()
    {
    }

    void OnClick()
    {
    }
}
