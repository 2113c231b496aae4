/*
 * Builds a row of item icons once the item manager reports it is initialized. A coroutine started
 * on enable waits frame by frame and sorts the manager's list in place. It then instantiates each
 * icon prefab as a child spaced along x and hands each icon its item and the game logic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Melmemex.Item;

namespace Melmemex.IngameUI
{
	[AddComponentMenu("Melmemex/Ingame UI/Item Icon Tray")]
	public class RH_CP_ItemIconTray : MonoBehaviour 
	{
		public RH_ItemManager itemMananger;
		public RH_GameLogic logicMgr;
		
		public float iconBias;
		
		float currentIconBias = 0;
		bool initialized = false;
		
		void OnEnable()
		{
			if(!initialized)
			{
				StartCoroutine(Initialize());
			}
		}
		
		IEnumerator Initialize()
		{
			// If is there not a itemManager just return
			if(itemMananger == null) yield break;
			
			// Wait until manager is initialized
			while(!itemMananger.isInitialized)
			{
				yield return null;
			}
			
			// Sort list in descending order
			itemMananger.ItemList.Sort();
			// CompareTo orders by effect type value, so sorting and then reversing puts the
			// highest type first.
			itemMananger.ItemList.Reverse();
			
			// Initialize elements
			foreach(RH_ItemElement element in itemMananger.ItemList)
			{
				// If element is valid and holding icon refference
				if(element.IngameIconPrefeb != null)
				{
					// Instantiate and set buffer to this tray
                    GameObject iconObj = Instantiate(element.IngameIconPrefeb)as GameObject;
					iconObj.transform.parent =  transform;
					iconObj.transform.localScale = new Vector3(1,1,1);
					// Offsets grow by iconBias per icon: with iconBias 40 the icons sit at x = 0,
					// 40, 80.
					iconObj.transform.localPosition = new Vector3(currentIconBias,0,0);
					
                    currentIconBias += iconBias;
					
					// Initialize ref if is valid
					RH_CP_ItemIcon iconScript = iconObj.GetComponent<RH_CP_ItemIcon>();
					if( iconScript != null && logicMgr != null)
					{
						iconScript.Initialize(element, logicMgr);
					}
					
				}
			}
			
			initialized = true;
			
		}	
	}
}
