/*
 * Minimal Singleton subclass that logs a line when Unity calls its Awake; the protected
 * constructor keeps other code from creating it with new.
 */
using UnityEngine;

public class RH_SingletonTest : Singleton<RH_SingletonTest>
{
    protected RH_SingletonTest() {}

    void Awake()
    {
        Debug.Log("singleton Instaled");
    }
}
