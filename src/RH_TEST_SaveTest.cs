/*
 * Prints one label per enabled stage ID in the player information, each suffixed YES or NO by
 * whether the stage ID from RHData.GetID(1, 1, 1) is in that same list, so every row gets the same
 * suffix.
 */
using UnityEngine;

using Melmemex.Data;

public class RH_TEST_SaveTest : MonoBehaviour {

    private RHSMainManager mainMgr = null;
	// Use this for initialization
    void Start()
    {
        if (mainMgr == null)
        {
            mainMgr = RHSMainManager.Instance;
        }
	}

    void OnGUI()
    {
        foreach (StageID i in mainMgr.dataManager.playerData.playerInformation.enableStageList)
        {
            string str = i.ToString();
            str += mainMgr.dataManager.playerData.playerInformation.enableStageList.Contains(RHUtil.Data.RHData.GetID(1, 1, 1)) ? "YES" : "NO";

            GUILayout.Label(str);
        }
    }
}
