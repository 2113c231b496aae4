/*
 * Holds one inventory row: an item's effect type, its element, how many are owned and whether it
 * is equipped.
 */
using UnityEngine;

using Melmemex.Item;

namespace Melmemex.Maincore.Helpers {
	public class  ItemInventoryInfo
	{
		public Melmemex.Item.ITEM_EFFECT_TYPE effectType	{get;set;}
		public Melmemex.Item.RH_ItemElement itemElement	{get;set;}
		public int count 	{get;set;}
		public bool equiped;
	}
}
