/*
 * On each enable, sets this UISprite's atlas and sprite name from the item element of itemType. It
 * picks the enabled or disabled sprite name according to enableIcon, then calls MakePixelPerfect
 * so the widget takes that sprite's pixel size.
 */
using UnityEngine;
using Melmemex.Item;
using Melmemex.Maincore;
using Melmemex;
using Melmemex.Maincore.Helpers;

public class RHUI_SetEnableItemIcon : MonoBehaviour {
	
	UISprite iconSprite;
	public ITEM_EFFECT_TYPE itemType;
	public bool enableIcon;
	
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
		iconSprite = gameObject.GetComponent<UISprite>();
		
		if(iconSprite != null) {
			SetEnableItemIcon();
		}
		else {
			Debug.Log("ERROR!!! UISprite is NULL");
		}
		
	}
	
	private void SetEnableItemIcon()
	{
		RH_ItemElement curItemElement = new RH_ItemElement();
	
		
		// Default leaves the sprite unchanged.
		if(itemType != ITEM_EFFECT_TYPE.Default)
		{	
			// A type missing from the dictionary falls back to a newly constructed RH_ItemElement,
			// and that element's atlas and names are what get applied.
			if(InventoryHelper.itemInventoryDict.ContainsKey(itemType))
			{
				curItemElement = InventoryHelper.itemInventoryDict[itemType].itemElement;
			}
			
			iconSprite.atlas = curItemElement.Atlas;
			
			if(enableIcon) {
				iconSprite.spriteName = curItemElement.EnableSpriteName;
			}
			else {
				iconSprite.spriteName = curItemElement.DisableSpriteName;
			}
			iconSprite.MakePixelPerfect();
		}
	} 
}
