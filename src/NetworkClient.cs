/*
 * A component exposing an XML text asset field; it defines no behavior.
 */
using System.Collections.Generic;
using UnityEngine;


public class NetworkClient : MonoBehaviour
{
    public TextAsset xmlAsset;

    private string convertedXml;
    private Dictionary<string, string> dict;
    private bool dictXmlSwitch = false;
}
