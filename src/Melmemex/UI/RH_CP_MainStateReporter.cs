/*
 * Sets the manager's main state to stateTypeToReport, RESULT by default, whenever OnStateChange is
 * called.
 */
using UnityEngine;

namespace Melmemex.UI
{
    [AddComponentMenu("Melmemex/UI/MainState Reporter")]
    public class RH_CP_MainStateReporter : MonoBehaviour
    {
        public MAIN_STATE stateTypeToReport = MAIN_STATE.RESULT;

        void OnEnable()
        {

        }

        void OnStateChange()
        {
            RHSMainManager.Instance.mainState = this.stateTypeToReport;
        }
    }
}
