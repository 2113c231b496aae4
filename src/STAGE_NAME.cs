/*
 * Lists the stage names as a static string array, read by position.
 */
using UnityEngine;

public class STAGE_NAME
{
	public static string[] stages = {
        "SpaceAttack",
        "SakuraLove",
        "Nightmare",
        "ArcadeCenter",
	};
}
