/*
 * Sets every object in targetObj active or inactive together. InActiveObj relies on the default
 * false argument.
 */
using UnityEngine;

public class RHAU_InActiveObject : MonoBehaviour
{
    public GameObject[] targetObj;

    public void ActiveObj()
    {
        ChangeObjActiveState(true);
    }

    public void InActiveObj()
    {
        ChangeObjActiveState();
    }

    public void ChangeObjActiveState( bool active = false )
    {
        foreach ( GameObject obj in targetObj )
        {
            obj.SetActive(active);
        }
    }
}
