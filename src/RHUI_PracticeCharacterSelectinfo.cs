/*
 * Stores one static USER_SELCTED_CHARCTER value, starting at the enum's zero value, that any code
 * can read or overwrite without checks.
 */
using UnityEngine;
public class RHUI_PracticeCharacterSelectInfo
{
    private static USER_SELCTED_CHARCTER curCharacter = 0;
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
