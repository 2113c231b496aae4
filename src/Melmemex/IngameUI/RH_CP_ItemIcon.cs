/*
 * Base tray icon that plays an animator trigger each time the item's function raises its effect
 * event; subclasses override Initialize to listen to other sources.
 */
using UnityEngine;
using Melmemex.Item;

namespace Melmemex.IngameUI
{
	[AddComponentMenu("Melmemex/Ingame UI/Item Icon")]
	public class RH_CP_ItemIcon : MonoBehaviour 
	{
		public Animator targetAnimator;
		public string animatorTriggerString = "OnEvent";
		

		public virtual void Initialize(RH_ItemElement itemElement, RH_GameLogic logicMgr)
		{
            itemElement.ItemFunction.itemEffecEvent += new System.Action(OnEffect);
		}
		
		public virtual void OnEffect(){
			if(targetAnimator)
			{
				targetAnimator.SetTrigger(animatorTriggerString);	
			}
		}
	}
}
