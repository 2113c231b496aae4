/*
 * Holds a level label reference; Start is empty, so nothing draws.
 */
using UnityEngine;

public class RHDrawLevel : MonoBehaviour 
{
    public UILabel levelLabel;
    // Use this for initialization
	private void Start () 
	{
		
		
	}
	
}
