/*
 * Stores the item type currently chosen in the shop. RHUI_ItemSelectMessage sets it through
 * SendMessage("SetItemType"), and the buy and label code reads CurItemType.
 */
using UnityEngine;
using Melmemex.Item;
using Melmemex;
using Melmemex.Maincore;

public class RHUI_ItemBuyInfo : MonoBehaviour {
	
	[HideInInspector]
	ITEM_EFFECT_TYPE curItemType; 
	
	
	public ITEM_EFFECT_TYPE CurItemType {
		get { return curItemType; }
	}
	
	void SetItemType(object value)
	{
		curItemType = (ITEM_EFFECT_TYPE)value;
	}
}
