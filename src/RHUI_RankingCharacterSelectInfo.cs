/*
 * Holds the ranking screen's selected character in one static value shared by every caller,
 * starting at KA.
 */
using UnityEngine;

public class RHUI_RankingCharacterSelectInfo : MonoBehaviour {

	static USER_SELCTED_CHARCTER curCharacter = USER_SELCTED_CHARCTER.KA;
	public static USER_SELCTED_CHARCTER CurCharacter
	{
		get
		{
			return curCharacter;
		}
		set
		{
			curCharacter = value;
		}
	}
	
}
