/*
 * Hides its own GameObject on Awake. Active shows or hides it, and hides it when called without an
 * argument.
 */
using UnityEngine;

public class RH_TEST_InActiveObj : MonoBehaviour
{
    // Use this for initialization
    void Awake ()
    {
        this.gameObject.SetActive(false);
    }

    public void Active(bool activity = false)
    {
        this.gameObject.SetActive(activity);
    }
}
