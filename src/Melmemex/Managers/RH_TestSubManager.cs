/*
 * Test manager that registers under the AudioManager type and draws two debug buttons. The second
 * increments this instance's counter and logs it next to the registered instance's counter, which
 * shows whether both are the same object.
 */
using UnityEngine;

namespace Melmemex.Managers
{
    public class RH_TestSubManager : RH_SubManager
    {
        public int temp = 0;

        protected override void Awake()
        {
            ManagerType = SUB_MANAGER_TYPE.AudioManager;
            base.Awake();
        }

        void OnGUI()
        {
            if (GUILayout.Button("test"))
            {
                Debug.Log(MainMgr.subManagerDict[ManagerType].ToString());
            }
            if (GUILayout.Button("test2"))
            {
                temp++;
                Debug.Log("current : " + temp.ToString() + "\ninstance : " + ((RH_TestSubManager)MainMgr.subManagerDict[ManagerType]).temp);
            }
        }
    }
}
