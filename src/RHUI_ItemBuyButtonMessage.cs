/*
 * Buy button: a click adds one item of the type stored in the sibling RHUI_ItemBuyInfo through the
 * inventory helper, then refreshes every count label through itemCountMgr. The buy sound plays
 * only when AddItem returns true.
 */
using UnityEngine;
using Melmemex;
using Melmemex.Maincore;
using Melmemex.Item;
using Melmemex.Maincore.Helpers;

public class RHUI_ItemBuyButtonMessage : MonoBehaviour {
	
	public RHUI_ItemCountManager itemCountMgr;
	public AudioClip buySoundClip;
	
	private RHUI_ItemBuyInfo buyItemInfo;
	private RH_Inventory _inventoryHelper = null;
	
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
		// Looks the component up again on each enable and logs when it is missing.
		buyItemInfo = gameObject.GetComponent<RHUI_ItemBuyInfo>();
		
		if(buyItemInfo == null) {
			Debug.Log("ERROR!!! RHUI_ItemBuyInfo is NULL!!");
		}
	}
	
	void OnClick()
	{
		ItemInventoryInfo curIteminventoryInfo = new ItemInventoryInfo();
		// The dictionary indexer needs CurItemType to be present as a key.
		curIteminventoryInfo = InventoryHelper.itemInventoryDict[buyItemInfo.CurItemType];
		bool checkSoundClip = InventoryHelper.AddItem(buyItemInfo.CurItemType);
		
		// Counts are refreshed even when AddItem returns false.
		itemCountMgr.RefreshItemCount();
		
		RHUI_ButtonSound buttonSound = gameObject.GetComponent<RHUI_ButtonSound>();
		if(checkSoundClip)
		{
			
			buttonSound.PlayClip(buySoundClip, true);
		}
		else {
			// Clears the button's clip, so its sound component has nothing to play for this click.
			buttonSound.audioClip = null;
		}
	}
}
