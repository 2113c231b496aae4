/*
 * Forwards a click to target as a SetItemType message carrying itemType, which RHUI_ItemBuyInfo
 * stores.
 */
using UnityEngine;
using Melmemex.Item;
using Melmemex;
using Melmemex.Maincore;

public class RHUI_ItemSelectMessage : MonoBehaviour {
	
	public GameObject target;
	public ITEM_EFFECT_TYPE itemType;
	
	void OnClick()
	{
		target.SendMessage("SetItemType", itemType);
	}
}
