/*
 * Shows the owned count for itemType in this object's UILabel. It runs on enable, and it is public
 * so that RHUI_ItemCountManager can refresh it after purchases.
 */
using UnityEngine;
using Melmemex.Item;
using Melmemex.Maincore;
using Melmemex;
using Melmemex.Maincore.Helpers;

public class RHUI_SetItemCount : MonoBehaviour {
	
	UILabel itemCountLabel;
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
		itemCountLabel = gameObject.GetComponent<UILabel>();
		
		if(itemCountLabel != null) {
			SetItemCount();
		}
		else {
			Debug.Log("ERROR!!!! UILabel is NULL");
		}
		
	}
	
	public void SetItemCount()
	{
		ItemInventoryInfo curIteminventoryInfo = new ItemInventoryInfo();
	
		
		// Default leaves the label text unchanged.
		if(itemType != ITEM_EFFECT_TYPE.Default)
		{	
			// A type missing from the dictionary shows the count of a newly constructed
			// ItemInventoryInfo.
			if(InventoryHelper.itemInventoryDict.ContainsKey(itemType))
			{
				curIteminventoryInfo = InventoryHelper.itemInventoryDict[itemType];
			}
			
			itemCountLabel.text = curIteminventoryInfo.count.ToString();
		} 
	} 
}
