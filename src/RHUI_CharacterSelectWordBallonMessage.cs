/*
 * A subclass of RHUI_WordBallonMessage whose Start and Update are empty.
 */
using UnityEngine;

public class RHUI_CharacterSelectWordBallonMessage : RHUI_WordBallonMessage 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	}
}
