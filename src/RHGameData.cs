/*
 * Plain data holders: item stats, the tallies from one play of a stage, and the character, manager
 * and items chosen for a stage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using MelmemexInfo.Game;
using Melmemex.Managers;

public class ITEM_STATE
{
    public int index;
    public string strName = String.Empty;
    public string strDescription = String.Empty;
    public int iPriceKind;
    public int iPriceCost;
    public int iShopSlot;
    public int iHP_Regen;
    public int iFG_StartBonus;
    public int iFG_GainAdd;
    public int iFT_ComboBonus;
    public int iComboShield;
    public int iComboStart;
    public float fExpBonusRate;
    public int iFanLetter;
}

/// <summary>
/// The main manager replaces this with a new instance when a stage starts or restarts, so every
/// count starts at zero. GetPlayResult copies the score, the judgement counts, maxCombo and coin,
/// but not lastCombo, comboStains or the box item counts.
/// </summary>
public class STAGE_RESULT
{
    public int score;
    public int maxCombo;
    public int perpect;
    public int great;
    public int good;
    public int bad;
    public int miss;
    public int lastCombo;
    public bool comboStains;
    public int boxItemPositive;
    public int boxItemNagative;
    public int coin;
}

public class StageStatus
{
    public CHARACTER characterEnum;
    public MANAGER managerEnum;
    /// <summary>
    /// Starts as an empty list rather than null, so items can be added without a null check.
    /// </summary>
    public List<RHItemInfo> usedItem = new List<RHItemInfo>();
    public RHCharacterInfo character = new RHCharacterInfo();
    public RHManaerInfo manager = new RHManaerInfo();
    /// <summary>
    /// Grade and level both start at 1 rather than 0.
    /// </summary>
    public int characterGrade = 1;
    public int characterLevel = 1;
}
