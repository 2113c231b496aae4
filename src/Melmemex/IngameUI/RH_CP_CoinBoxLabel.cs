/*
 * Each time it is enabled, shows the coin box value as "+N" (for example "+50" for a value of 50),
 * finding the game logic once and reusing it afterwards.
 */
using UnityEngine;

namespace Melmemex.IngameUI {
    [AddComponentMenu("Melmemex/IngameUI/CoinBox Text Label")]
    public class RH_CP_CoinBoxLabel : MonoBehaviour
    {
        public UILabel coinTextLabel;
        
        private RH_GameLogic logicMgr;
        
        void OnEnable()
            {
            if(logicMgr == null){
                logicMgr = FindObjectOfType<RH_GameLogic>();
            }

            if(coinTextLabel != null)
            {
                coinTextLabel.text = string.Format("+{0}",logicMgr.GetBoxCoinValue());   
            }
        }
    }
}
