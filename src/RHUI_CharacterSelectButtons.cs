/*
 * Holds an inspector-assigned list of character select button objects and has no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_CharacterSelectButtons : MonoBehaviour
{
	public List<GameObject> characterSelectButtonsList;
}
