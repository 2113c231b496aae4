/*
 * A component with empty Start and Update methods; it does nothing.
 */
using UnityEngine;

public class XmlTest : MonoBehaviour
{
    void Start ()
    {
    }

    void Update ()
    {
    }
}
