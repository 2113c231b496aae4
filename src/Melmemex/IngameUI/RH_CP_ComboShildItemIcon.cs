/*
 * Tray icon for combo shields that listens to the game logic's combo defence event rather than an
 * item effect event. It plays one trigger while shields remain and another once none are left.
 */
using UnityEngine;

namespace Melmemex.IngameUI 
{
    [AddComponentMenu("Melmemex/Ingame UI/ComboShild Icon")]
    public class RH_CP_ComboShildItemIcon : RH_CP_ItemIcon
    {
        public string animatorDisableTriggerString = "OnDisable";
        
        public override void Initialize(Melmemex.Item.RH_ItemElement itemElement, RH_GameLogic logicMgr)
        {
            logicMgr.ComboDefenceEvent += new System.Action<RH_GameLogic, int>(OnEvent);
        }
        
        public void OnEvent(RH_GameLogic logicMgr, int shildNum)
        {
            if(targetAnimator)
            {		
                // Any shield count of zero or less fires the disable trigger.
                if(shildNum > 0)
                {
                    targetAnimator.SetTrigger(animatorTriggerString);
                }
                else
                {
                    targetAnimator.SetTrigger(animatorDisableTriggerString);
                }
            }
        }
    }
}
