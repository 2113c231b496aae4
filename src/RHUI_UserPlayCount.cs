/*
 * A plain class, not a component, that holds an integer play count and two play-count constants.
 */
using UnityEngine;

public class RHUI_UserPlayCount 
{
	public int PlayCount { get; set; }

	public const int MAX_PLAY_COUNT_TO_IAD = 5;
	public const int MAX_PLAY_COUNT_TO_SHOW_AD = 25;

	
	private int playCount = 0;
	
	public RHUI_UserPlayCount()
	{
		
	}

}
