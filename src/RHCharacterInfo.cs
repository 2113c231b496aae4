/*
 * Plain record for a character: prefab file name, HP, logic callback and default manager.
 */
using UnityEngine;

public class RHCharacterInfo
{
	public string		name;
	public CHARACTER	characterEnum;
	public string		prefebFilename;
	public int			HP;
	public				GameLogicFunction func;
	public MANAGER		defaultManager;
}
