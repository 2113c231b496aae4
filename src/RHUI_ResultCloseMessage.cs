/*
 * Forwards a click to a named method on a target object. Clicks are ignored for duration seconds
 * after each enable, and only one click per enable is passed on.
 */
using UnityEngine;
using System.Collections;

public class RHUI_ResultCloseMessage : MonoBehaviour {

    public GameObject target;
    public string functionName;

    bool isPossibleSendMessage;
    public float duration = 2f;

    void OnEnable()
    {
        isPossibleSendMessage = false;
        StartCoroutine(EnableSendMessage());
    }

    IEnumerator EnableSendMessage()
    {
        yield return new WaitForSeconds(duration);
        isPossibleSendMessage = true;
    }

    void OnClick()
    {
        if (!isPossibleSendMessage)
            return;

        if (target != null)
        {
            isPossibleSendMessage = false;
            target.SendMessage(functionName);
        }
    }
}
