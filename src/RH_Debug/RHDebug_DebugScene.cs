/*
 * Button handlers for the debug scene. Unlock-all builds a new RHPlayerData, adds every stage ID
 * from the save utility to its enabled list, and saves it. Reset saves a new RHPlayerData built
 * with true. Start-game reloads the data manager's data and then loads the title scene.
 */
using UnityEngine;
using System.Collections.Generic;
using PrineTro;

namespace RH_Debug
{
    [AddComponentMenu("Melmemex/Debug/Debug Scene Manager")]
    public class RHDebug_DebugScene : MonoBehaviour
    {
        public void OnUnlockAll()
        {
            RHPlayerData data = new RHPlayerData();

            foreach (StageID id in PrineTro.SaveDataUtil.GetAllStageIDList())
            {
                data.playerInformation.enableStageList.Add(id);
            }

            data.Save();
        }

        public void OnResetAll()
        {
            RHPlayerData data = new RHPlayerData(true);
            
            data.Save();
        }

        public void OnStartGame()
        {
            RHSMainManager.Instance.dataManager.ReloadData();
            Application.LoadLevel("Title_MelmeMexStation");
        }

        /// <summary>
        /// Builds 3 x 3 x 5 = 45 stage IDs with GetID(i, j, k), each index starting at 1.
        /// </summary>
        List<StageID> GetAllStageIDs()
        {
            List<StageID> stageIDs = new List<StageID>();

            for (int i = 1; i <= 3; i++)
            {
                for (int j = 1; j <= 3; j++)
                {
                    for (int k = 1; k <= 5; k++)
                        stageIDs.Add(RHUtil.Data.RHData.GetID(i, j, k));
                }
            }

            return stageIDs;
        }
    }
}
