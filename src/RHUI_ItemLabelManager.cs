/*
 * Fills the name, description and cost labels for an item type. On enable outside track play, it
 * shows the type held in itemBuyInfo, or PerfectLife while that is still Default. During track
 * play it blanks all three labels. SetItemLabels also receives a boxed type through SendMessage
 * from RHUI_ItemLabelSetButtonMessage.
 */
using UnityEngine;
using Melmemex;
using Melmemex.Item;
using Melmemex.Maincore;
using Melmemex.Maincore.Helpers;

public class RHUI_ItemLabelManager : MonoBehaviour {
	
	public UILabel itemName;
	public UILabel itemDesc;
	public UILabel itemCost;
	
	public RHUI_ItemBuyInfo itemBuyInfo;
	
	RH_Inventory _inventoryHelper = null;
	
	private RH_Inventory InventoryHelper {
		
		get {
			if(_inventoryHelper == null) {
				_inventoryHelper = RH_S_MaincoreHelper.Instance.GetHelperComponent<RH_Inventory>();
			}
			return _inventoryHelper;
		}
	} 
	
	void OnEnable()
	{
		if(RHUI_UIManager.CurrentSceneState != UI_SCENE_STATE.TrackPlay) {
			if(itemBuyInfo.CurItemType != ITEM_EFFECT_TYPE.Default) {
				SetItemLabels(itemBuyInfo.CurItemType);
			} else {
				SetItemLabels(ITEM_EFFECT_TYPE.PerfectLife);
			}
		} else if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay) {
			itemDesc.text = string.Empty;
			itemName.text = string.Empty;
			itemCost.text = string.Empty;
		}
	}
	void SetItemLabels(object value)
	{
		ITEM_EFFECT_TYPE curItemType = (ITEM_EFFECT_TYPE)value;
		// A type missing from the inventory dictionary falls back to this newly constructed
		// RH_ItemElement for its description and cost.
		RH_ItemElement curItemElement = new RH_ItemElement();
		
		// Default leaves all three labels as they were.
		if(curItemType != ITEM_EFFECT_TYPE.Default) {
			if(InventoryHelper.itemInventoryDict.ContainsKey(curItemType))
			{
				curItemElement = InventoryHelper.itemInventoryDict[curItemType].itemElement;
			}
			
			itemDesc.text = curItemElement.ItemDescription;
			// The name comes from the string handler's dictionary through a direct index, so the
			// type must be a key there.
			itemName.text = RHSMainManager.Instance.dataManager.stringHandler.itemNameDict[curItemType];
			// The cost is RH_ItemElement.Value, turned into text by
			// RHUtil_NumberComma.AddCommaToNumber.
			itemCost.text = RHUtil_NumberComma.AddCommaToNumber(curItemElement.Value);
		}
	}
}
