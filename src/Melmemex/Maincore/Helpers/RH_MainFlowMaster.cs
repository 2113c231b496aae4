/*
 * Waits until the main manager reports itself initialized and then listens for main state changes;
 * the handler's switch has no cases, so no state triggers anything.
 */
using UnityEngine;
using System.Collections;
using Melmemex.Interfaces;
using Melmemex.UI;
using Melmemex.Character;
using Melmemex.RHP2.Interfaces;

namespace Melmemex.Maincore.Helpers
{
    public class RH_MainFlowMaster : MonoBehaviour
    {
        RHSMainManager mainMgr;
        IEnumerator Start()
        {
            if (mainMgr == null)
            {
                mainMgr = RHSMainManager.Instance;
            }
            // Polls once per frame until the flag is set.
            while (!mainMgr.isInitialized)
            {
                yield return null;
            }
            mainMgr.onMainStateChanged += HandleonMainStateChanged;
        }

        private void HandleonMainStateChanged(MAIN_STATE state)
        {
            switch (state)
            {
                
                    
            }
        }

        

    }
}
