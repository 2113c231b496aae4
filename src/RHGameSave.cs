/*
 * Saves the data manager's data when the application quits. Unlike RHDataSaver, it does not copy
 * the volume or sync values first.
 */
using UnityEngine;
using MelmemexInfo.Game.Song;
using MelmemexInfo.Game;
using System.Runtime.Serialization.Formatters.Binary;
using Melmemex;
using Melmemex.Managers;
using PrineTro;
using PrineTro.Util;
using RHUtil.Data;
using RhDevelopersCollaboration.AssetBundle;
using RhDevelopersCollaboration.Json;
using RhDevelopersCollaboration.Util.UnityEngine;

/// <summary>
/// Used when stage is over for save
/// </summary>
public class RHGameSave : MonoBehaviour {

    void OnApplicationQuit()
    {
        RHSMainManager.Instance.dataManager.SaveData();
    }

}
