/*
 * On each enable, sets this object's UISprite from the inventory state of itemType, using the
 * opposite rule to RHUI_SetActiveCheckMarkSprite. The sprite is hidden during track play. Outside
 * track play it is shown only when the item's count is not zero and it is equipped.
 */
using UnityEngine;
using Melmemex.Item;
using Melmemex.Maincore;
using Melmemex;
using Melmemex.Maincore.Helpers;

public class RHUI_SetActiveCheckMarkSpriteDisable : MonoBehaviour {
	
	UISprite enbaleMark;
	public ITEM_EFFECT_TYPE itemType;
	RH_Inventory _inventoryHelper = null;
	
	private RH_Inventory InventoryHelper
	{
		get	{
			if(_inventoryHelper == null)
			{
				_inventoryHelper = RH_S_MaincoreHelper.Instance.GetHelperComponent<RH_Inventory>();
			}
			return _inventoryHelper;
		}
	}
	
	// Use this for initialization
	void OnEnable () {
		enbaleMark = gameObject.GetComponent<UISprite>();
		
		if(enbaleMark != null) {
			SetEnableICheckMark();
		}
		else {
			Debug.Log("ERROR!!! UISprite is NULL");
		}
		
	}
	
	private void SetEnableICheckMark()
	{
		RH_ItemElement curItemElement = new RH_ItemElement();
	
		
		if(itemType != ITEM_EFFECT_TYPE.Default && InventoryHelper.itemInventoryDict.ContainsKey(itemType))
		{
			curItemElement = InventoryHelper.itemInventoryDict[itemType].itemElement;
		}
		
		// Track play hides the mark whatever the inventory holds.
		if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay) {
			enbaleMark.enabled = false;
		}
		else if(InventoryHelper.itemInventoryDict.ContainsKey(itemType) && InventoryHelper.itemInventoryDict[itemType].count != 0) {
			if(InventoryHelper.itemInventoryDict[itemType].equiped) {
				enbaleMark.enabled = true;
			}
			else {
				enbaleMark.enabled = false;
			}
		} else {
			enbaleMark.enabled = false;
		}
	} 
}
