/*
 * Holds the modifier values that the item delegates in RHItemDataBase write into on the game
 * logic. Every field starts at zero or false except judgeExtra, which starts at 1. Effects that
 * stack rely on these starting values.
 */
using System.Xml.Serialization;
using UnityEngine;

public class ExtraEffect
{
    //HP 회복 아이템.
    public float    continuosRecovery = 0f;      // 초당 회복.

    //부활 아이템.
    public bool     revive_Item = false;
    public bool     revive_Character = false;

    //콤보 방어 아이템.
    public int      comboDefence;

    //콤보 시작.
    public int      comboStart;

    //피버 콤보.
    public int      feverCombo;

    //피버 업.
    public int      feverUp;

    //피버 시작.
    public bool     feverStart;

    //랜덤 상자
    public bool     randomBox = false;

    //해머의 높이.
    public float    hammersHigh = 0f;        // 각 캐릭터가 들고있는 아이템의 높이를 변경시킨다.

    //coin Plus.
    public bool     coinPlus = false;

    //Judge Rect Extra 
    public float        judgeExtra = 1f;
}
