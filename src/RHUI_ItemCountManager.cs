/*
 * Calls SetItemCount on every RHUI_SetItemCount in the inspector-assigned itemLabelList, for
 * example right after a purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using Melmemex.Item;
using Melmemex;
using Melmemex.Maincore;

public class RHUI_ItemCountManager : MonoBehaviour {
	
	public List<RHUI_SetItemCount> itemLabelList;
	
	public void RefreshItemCount()
	{
		foreach(RHUI_SetItemCount individualLabels in itemLabelList)
		{
			individualLabels.SetItemCount();
		}
	}
	
	
}
