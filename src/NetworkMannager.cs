/*
 * A component whose Start and Update methods are empty, so it does nothing.
 */
using UnityEngine;

public class NetworkMannager : MonoBehaviour
{
    void Start ()
    {
    }

    void Update ()
    {
    }
}
