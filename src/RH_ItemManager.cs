using UnityEngine;
using System.Collections.Generic;
using Melmemex.Maincore.Helpers;
using Melmemex.Item;
using Melmemex.Managers;
using System.Xml.Serialization;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class RH_ItemManager : RH_SubManager
{
    public RH_GameLogic logicMgr;
    RH_Inventory itemInventory;
    List<RH_ItemElement> itemList;

    public List<RH_ItemElement> ItemList
    {
        get
        {
            return itemList;
        }
    }

    public bool isInitialized { get; private set; }

    protected override void Awake()
    {
        this.ManagerType = SUB_MANAGER_TYPE.ItemManager;
        base.Awake();
    }

    public void Initialize(RH_GameLogic logicMgr)
    {
        InitializeManagers(logicMgr);

        if (RHSMainManager.Instance.selectedStageInfo.sceneState == UI_SCENE_STATE.TrackPlay)
        {
            return;
        }

        itemList = itemInventory.GetEquipedItem();

        CallInitializeAll();

        ProcessAchievement();
    }

    void CallInitializeAll()
    {
        string effectTypeNames = string.Empty;
        foreach (RH_ItemElement item in itemList)
        {
            item.Initialize(logicMgr);

            effectTypeNames += item.EffectType.ToString();
        }

        isInitialized = true;
    }

    void ProcessAchievement()
    {
        if (itemList.Count > 0)
        {
            RHSMainManager.Instance.dataManager.playerData.playerInformation.itemUsedCount++;
        }
    }

    void InitializeManagers(RH_GameLogic logicMgr)
    {
        this.logicMgr = logicMgr;

        if (itemInventory == null)
        {
            itemInventory = MainMgr.maincoreHelper.GetHelperComponent<RH_Inventory>();
        }
    }
}
