/*
 * Gives managers self-registration in the main manager's subManagerDict: on Awake an instance adds
 * itself under its ManagerType, and on destroy it removes that key. A subclass must set
 * ManagerType before calling base.Awake. The Default type is never registered, and a later
 * instance of the same type replaces the earlier entry.
 */
using UnityEngine;

namespace Melmemex.Managers
{
    public class RH_SubManager : MonoBehaviour
    {
        private RHSMainManager mainMgr;
        private SUB_MANAGER_TYPE managerType = SUB_MANAGER_TYPE.Default;

        protected RHSMainManager MainMgr
        {
            get
            {
                if (mainMgr == null)
                {
                    mainMgr = RHSMainManager.Instance;
                }

                return mainMgr;
            }
        }

        public SUB_MANAGER_TYPE ManagerType
        {
            get
            {
                return managerType;
            }

            protected set
            {
                managerType = value;
            }
        }

        protected virtual void Awake()
        {
            if (managerType != SUB_MANAGER_TYPE.Default)
            {
                MainMgr.subManagerDict[managerType] = this;
            }
        }

        protected virtual void OnDestroy()
        {
            if (managerType != SUB_MANAGER_TYPE.Default)
            {
                MainMgr.subManagerDict.Remove(managerType);
            }
        }
    }
}
