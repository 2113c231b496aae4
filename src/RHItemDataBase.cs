/*
 * Builds the shop's fixed item catalogue. Init makes an eight-slot array, InitBaseData fills every
 * slot with an RHItemInfo, and FillItemInfo copies those entries into itemsInfo keyed by ITEM.
 * Each entry carries a display name, a tooltip, a coin price and a func delegate that writes into
 * the extraValue of the RH_GameLogic it receives. An item's effect appears only when its delegate
 * runs against a logic instance. Until Init runs, itemsInfo is an empty dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHItemDataBase {

    /// <summary>
    /// Staging array sized in Init. Its length drives the FillItemInfo loop, so InitBaseData must
    /// fill every slot or that loop dereferences null.
    /// </summary>
    private RHItemInfo[]    itemDataBase;

    public  Dictionary <ITEM, RHItemInfo> itemsInfo = new Dictionary<ITEM, RHItemInfo>();
    //게임에서 호출되는 곳.
    public  void                Init()
    {
        // A fresh dictionary on each call lets Init run again without Add throwing on keys that
        // are already present.
        itemsInfo = new Dictionary<ITEM, RHItemInfo>();
        // The size must equal the number of entries InitBaseData writes. For example, adding a
        // ninth item needs 9 here.
        itemDataBase = new RHItemInfo[8];

        InitBaseData();
        // Runs second because it reads the slots InitBaseData has just filled.
        FillItemInfo();
    }

    private void                FillItemInfo()
    {
        for (int i = 0; i < itemDataBase.Length; i++)
        {
            // Dictionary.Add throws on a repeated key, so each entry's itemEnum must be distinct.
            itemsInfo.Add(itemDataBase[i].itemEnum, itemDataBase[i]);
        }
    }

    //게임 내 아이템의 데이터.

    private void                InitBaseData()
    {
		// 여기서 값을 잡아 준다.
		itemDataBase[0]             = new RHItemInfo();
		itemDataBase[0].itemEnum    = ITEM.RECOVERY;
		itemDataBase[0].name        = "체력 회복";
		itemDataBase[0].tooltip     = "매 5초마다 1씩 체력을 회복합니다.";
		itemDataBase[0].payType     = PAYMENT_TYPE.COIN;
		itemDataBase[0].cost        = 700;
		itemDataBase[0].func        = delegate (RH_GameLogic logic)
		{
			// Adds rather than assigns, so running this delegate twice on the same logic gives 2.
			logic.extraValue.continuosRecovery += 1;
		};
		
		itemDataBase[1]             = new RHItemInfo();
		itemDataBase[1].itemEnum    = ITEM.REVIVAL;
		itemDataBase[1].name        = "부활";
		itemDataBase[1].tooltip     = "매 5초마다 체력을 소량 회복";
		itemDataBase[1].payType     = PAYMENT_TYPE.COIN;
		itemDataBase[1].cost        = 1300;
		itemDataBase[1].func        = delegate (RH_GameLogic logic)
		{
			logic.extraValue.revive_Item = true;
		};
		
		itemDataBase[2]             = new RHItemInfo();
		itemDataBase[2].itemEnum    = ITEM.RANDOM;
		itemDataBase[2].name        = "선물상자";
		itemDataBase[2].tooltip     = "매 5초마다 체력을 소량 회복";
		itemDataBase[2].payType     = PAYMENT_TYPE.COIN;
		itemDataBase[2].cost        = 1200;
		itemDataBase[2].func        = delegate (RH_GameLogic logic)
		{
			logic.extraValue.randomBox = true;
		};
		
		itemDataBase[3]             = new RHItemInfo();
		itemDataBase[3].itemEnum    = ITEM.COMBO_DEFENCE;
		itemDataBase[3].name        = "콤보 방어";
		itemDataBase[3].tooltip     = "배드, 미스 발생 시 콤보가 초기화되지 않도록 3회까지 막아줍니다.";
		itemDataBase[3].payType     = PAYMENT_TYPE.COIN;
		itemDataBase[3].cost        = 1000;
		itemDataBase[3].func        = delegate (RH_GameLogic logic)
		{
			// Assigns a fixed count of 3, so running it again resets the count instead of
			// stacking.
			logic.extraValue.comboDefence = 3;
		};
		
		itemDataBase[4]             = new RHItemInfo();
		itemDataBase[4].itemEnum    = ITEM.COMBO_START;
		itemDataBase[4].name        = "콤보의 달인";
		itemDataBase[4].tooltip     = "게임 시작 시 30콤보 상태에서 시작합니다.";
		itemDataBase[4].payType     = PAYMENT_TYPE.COIN;
		itemDataBase[4].cost        = 900;
		itemDataBase[4].func        = delegate (RH_GameLogic logic)
		{
			logic.extraValue.comboStart = 30;
			// Besides the starting combo of 30, this item also sets a flag on the logic object
			// itself rather than on extraValue.
			logic.isComboStains = true;
		};
		
		itemDataBase[5]             = new RHItemInfo();
		itemDataBase[5].itemEnum    = ITEM.FEVER_COMBO;
		itemDataBase[5].name        = "피버 콤보";
		itemDataBase[5].tooltip     = "피버 상태 일때 콤보가 2배씩 상승합니다.";
		itemDataBase[5].payType     = PAYMENT_TYPE.COIN;
		itemDataBase[5].cost        = 1000;
		itemDataBase[5].func        = delegate (RH_GameLogic logic)
		{
			logic.extraValue.feverCombo = 2;
		};
		
		itemDataBase[6]             = new RHItemInfo();
		itemDataBase[6].itemEnum    = ITEM.FEVER_UP;
		itemDataBase[6].name        = "피버 업";
		itemDataBase[6].tooltip     = "타격으로 획득하는 피버 게이지의 양이 1씩 늘어납니다.";
		itemDataBase[6].payType     = PAYMENT_TYPE.COIN;
		itemDataBase[6].cost        = 1200;
		itemDataBase[6].func        = delegate (RH_GameLogic logic)
		{
			// Stacks like the recovery item: each run raises feverUp by one.
			logic.extraValue.feverUp += 1;
		};
		
		itemDataBase[7]             = new RHItemInfo();
		itemDataBase[7].itemEnum    = ITEM.FEVER_START;
		itemDataBase[7].name        = "피버 스타트";
		itemDataBase[7].tooltip     = "게임 시작 시 피버 게이지가 가득 찬 상태로 시작합니다.";
		itemDataBase[7].payType     = PAYMENT_TYPE.COIN;
		itemDataBase[7].cost        = 1100;
		itemDataBase[7].func        = delegate (RH_GameLogic logic)
		{
			logic.extraValue.feverStart = true;
		};

    }
}
