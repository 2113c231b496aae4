/*
 * Saves and loads player data both locally and to a server. Objects that implement IRH_Saveable
 * register with AddSaveObject and are written through RHDataIO under a key that joins the user ID
 * with the object's own key. Objects placed in loadQueue are read back one per frame by LoadAll.
 * The server save posts JSON-serialized inventory and player-state messages, and runs only when
 * netSaveChecked is set. SaveData runs on application focus, pause and quit. It writes every
 * registered object not still waiting to load, then the data manager, then the server copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Melmemex.Interfaces;
using RHUtil.IO;
using System;
using JsonFx.Json;


namespace Melmemex.Maincore.Helpers
{
    public class RH_SaveLoadHelper : MonoBehaviour
    {
        private static class PlayerPrefsKeys
        {
            public const string LastStartupDate = "_RHSAVE_LAST_STARTUP_DATE_";
            public const string SaveState = "_RH_SAVE_STATE_";
            public static string UserID = "_RHSAVE_USER_ID_";
        }

        private class SaveState
        {
            public bool needInitialize;
        }

        /// <summary>
        /// Assigned in Start; SaveData and the server saves read it without a null check.
        /// </summary>
        private RHSMainManager mainMgr;
        private RH_NetworkHelper networkHelper;

        //  gm70 _ 서버 저장
        public bool netSaveChecked = false;

        private string _userID = string.Empty;

        List<IRH_Saveable> saveObjectList = new List<IRH_Saveable>();
        public Queue<IRH_Saveable> loadQueue = new Queue<IRH_Saveable>();

        public string UserID
        {
            get
            {
                return RH_UserInfo.UserID;
            }
        }

        /// <summary>
        /// Subscribes so that entering the RESULT state triggers a full server save.
        /// </summary>
        void Start()
        {
            if (mainMgr == null)
            {
                mainMgr = RHSMainManager.Instance;
            }

            mainMgr.onMainStateChanged += OnMainStateChanged;
        }

        public void OnMainStateChanged(MAIN_STATE state)
        {
            switch (state)
            {
                case MAIN_STATE.RESULT:
                    Save(SaveType.SaveAll);
                    break;
                default:

                    break;
            }
        }

        public bool Initialize()
        {
            return true;
        }

        /// <summary>
        /// Returns the coroutine so callers can yield on the save finishing.
        /// </summary>
        public Coroutine Save(SaveType saveType)
        {
            return StartCoroutine(CoSave(saveType));
        }

        /// <summary>
        /// Waits for the connectivity check to finish before posting. The form always carries a
        /// Behaviour field naming the server action, plus the serialized data that the save type
        /// selects. Any other save type posts only an empty form.
        /// </summary>
        IEnumerator CoSave(SaveType saveType)
        {
            //  gm70 _ 서버 저장
            if (netSaveChecked == false)
            {
                yield break;
            }

            yield return mainMgr.networkHelper.GetconnectivityAsync(null);

            Dictionary<string, string> dataDict = new Dictionary<string, string>();
            string url = "http://savedata.example";
            switch (saveType)
            {
                case SaveType.SaveAll:
                    dataDict["Behaviour"] = "SaveData";
                    dataDict["inventory"] = JsonWriter.Serialize(mainMgr.inventoryHelper.GetPostMsg());
                    dataDict["gameState"] = JsonWriter.Serialize(mainMgr.dataManager.playerData.GetPostMsg());
                    break;
                case SaveType.SaveGameState:
                    dataDict["Behaviour"] = "SaveGameStateData";
                    dataDict["gameState"] = JsonWriter.Serialize(mainMgr.dataManager.playerData.GetPostMsg());
                    break;
                case SaveType.SaveInventory:
                    dataDict["Behaviour"] = "SaveInventoryData";
                    dataDict["inventory"] = JsonWriter.Serialize(mainMgr.inventoryHelper.GetPostMsg());
                    break;
                default:
                    break;
            }

            WWW www = mainMgr.networkHelper.Post(url, dataDict);

            yield return www;

            // Logs the server's reply text followed by the save type.
            Debug.Log(www.text + saveType.ToString());
        }

        /// <summary>
        /// Same request as CoSave with SaveAll, but with no connectivity wait and no logging;
        /// SaveData uses this one.
        /// </summary>
        IEnumerator CoSaveAll()
        {
            //  gm70 _ 서버 저장
            if (netSaveChecked == false)
            {
                yield break;
            }

            Dictionary<string, string> dataDict = new Dictionary<string, string>();
            dataDict["Behaviour"] = "SaveData";
            dataDict["inventory"] = JsonWriter.Serialize(mainMgr.inventoryHelper.GetPostMsg());
            dataDict["gameState"] = JsonWriter.Serialize(mainMgr.dataManager.playerData.GetPostMsg());
            string url = "http://savedata.example";

            WWW www = mainMgr.networkHelper.Post(url, dataDict);

            yield return www;
        }

        /// <summary>
        /// Duplicates are ignored, so each object is written once per SaveData.
        /// </summary>
        public void AddSaveObject(IRH_Saveable targetObject)
        {
            if (saveObjectList.Contains(targetObject) == false)
            {
                saveObjectList.Add(targetObject);
            }
        }

        /// <summary>
        /// The object's message dictionary gets a userID entry before storage. The storage key is
        /// the user ID followed by the object's key, so different users' data lands under different
        /// keys.
        /// </summary>
        public void Save(IRH_Saveable targetObj)
        {
            Dictionary<string, string> dict = targetObj.GetPostMsg();
            dict["userID"] = this.UserID;

            RHDataIO.SaveData<Dictionary<string, string>>(dict, this.UserID + targetObj.PlayerPrefsKey);
        }

        public void SaveViaNetwork(IRH_Saveable targetObj)
        {
        }

        /// <summary>
        /// With an empty queue the callback runs at once and null is returned, so a caller yielding
        /// on the result does not wait a frame. The callback always receives 0.
        /// </summary>
        public Coroutine LoadAll(System.Action<int> result)
        {
            if (loadQueue.Count == 0)
            {
                if (result != null)
                {
                    result(0);
                }
                return null;
            }
            else
            {
                return StartCoroutine(CoLoadAll(result));
            }
        }

        IEnumerator CoLoadAll(System.Action<int> result)
        {
            while (loadQueue.Count > 0)
            {
                Load(loadQueue.Dequeue());
                yield return null;
            }

            if (result != null)
            {
                result(0);
            }
        }

        /// <summary>
        /// When no data is stored, the object keeps its current values; the method returns true
        /// either way.
        /// </summary>
        public bool Load(IRH_Saveable targetObj)
        {
            Dictionary<string, string> dict = RHDataIO.LoadData<Dictionary<string, string>>(this.UserID + targetObj.PlayerPrefsKey);

            if (dict != null)
            {
                targetObj.SetValue(dict);
            }
            return true;
        }

        /// <summary>
        /// Posts the user ID to the object's URL with a Get suffix, and only when networkHelper is
        /// set; the reply is not read here.
        /// </summary>
        public void LoadFromNetwork(IRH_Saveable targetObj)
        {
            if (networkHelper != null)
            {
                networkHelper.Post(targetObj.TargetURL + "/Get", new Dictionary<string, string>()
                {
                    {"userID", this.UserID }
                });
            }
        }

        /// <summary>
        /// Fires both on gaining and on losing focus, so a save runs in both cases; pause works the
        /// same way.
        /// </summary>
        void OnApplicationFocus(bool focus)
        {
            SaveData();
        }

        void OnApplicationPause(bool puase)
        {
            SaveData();
        }

        void OnApplicationQuit()
        {
            SaveData();
        }

        public void SaveData()
        {
            foreach (IRH_Saveable saveObject in saveObjectList)
            {
                // One still in loadQueue has not read its saved data yet; saving it would overwrite that data.
                if (loadQueue.Contains(saveObject) == false)
                {
                    Save(saveObject);
                }
            }
            mainMgr.dataManager.SaveData();
            StartCoroutine(CoSaveAll());
        }
    }

}
