/*
 * Sorts box items into positive and negative effects and lists the positive ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item {

	[System.Serializable]
	public class BOX {
		
		
		/// <summary>
		/// Any BOX_ITEM not named in a positive case falls through to the default and counts as
		/// negative.
		/// </summary>
		public BOX_ITEM_TYPE GetEffectivity(BOX_ITEM item) {
			switch (item) {
			case BOX_ITEM.LIFE_INCREASE :
			case BOX_ITEM.JUDGE_INCREASE :			
			case BOX_ITEM.GOOGLE_ANNIVERSERY :						
				return BOX_ITEM_TYPE.POSITIVE;
						
			case BOX_ITEM.LIFE_DECREASE :	
			case BOX_ITEM.FEVER_DECREASE :
			case BOX_ITEM.JUDGE_DECREASE :
				return BOX_ITEM_TYPE.NAGATIVE;		
			
			default :
				return BOX_ITEM_TYPE.NAGATIVE;			
			}
		}
		
		public BOX_ITEM[] GetAllPositiveItems() {

			List<BOX_ITEM> itemList = new List<BOX_ITEM>();
			
			// Enum.GetValues returns the values in order of their underlying values, so the result
			// follows that order.
			foreach( BOX_ITEM myBoxItem in System.Enum.GetValues(typeof(BOX_ITEM))) {
				if(GetEffectivity(myBoxItem) == BOX_ITEM_TYPE.POSITIVE) {
					itemList.Add(myBoxItem);
				}
			}
			
			return itemList.ToArray();
		}		
	}
	
	// 특정 아이템을 추가하여 일시적 효과를 얻을 수 있는 잭키 상자
	public BOX box = new BOX();

}
