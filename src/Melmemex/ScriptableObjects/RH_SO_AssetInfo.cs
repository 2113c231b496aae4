/*
 * Defines inspector-edited data assets. AssetInfo pairs an asset name with an asset bundle name.
 * RH_SO_AssetInfo holds a list of these along with its own bundle name and local-bundle flag.
 * RH_SO_CharacterInfo exposes read-only character data: a name, CHARACTER and MANAGER values, and
 * two GameObject prefabs. RH_SO_AssetInfo builds a name-keyed lookup from its serialized list when
 * Unity enables the asset, so AssetInfoCacheDict is filled only after OnEnable has run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Melmemex.ScriptableObjects
{
    [Serializable]
    public class AssetInfo
    {
        [SerializeField]
        private string           name;
        [SerializeField]
        private string           assetBundleName;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string AssetBundleName
        {
            get { return assetBundleName; }
            set { assetBundleName = value; }
        }
    }
    [Serializable]
    public class RH_SO_AssetInfo : ScriptableObject
    {
        [SerializeField]
        private bool isLocalAssetBundle;
        [SerializeField]
        private string assetBundleName = string.Empty;
        [SerializeField]
        private List<AssetInfo> assetInfoList;

        /// <summary>
        /// Not serialized, so it starts empty each time the asset loads and is rebuilt from
        /// assetInfoList in OnEnable; entries added to the list afterwards are not added here.
        /// </summary>
        private Dictionary<string, AssetInfo> assetInfoCacheDict = new Dictionary<string, AssetInfo>();

        public bool IsLocalAssetBundle
        {
            get { return isLocalAssetBundle; }
            set { isLocalAssetBundle = value; }
        }
        public string AssetBundleName
        {
            get { return assetBundleName; }
            set { assetBundleName = value; }
        }
        public List<AssetInfo> AssetInfoList
        {
            get { return assetInfoList; }
            set { assetInfoList = value; }
        }
        public Dictionary<string, AssetInfo> AssetInfoCacheDict
        {
            get { return assetInfoCacheDict; }
        }

        void OnEnable()
        {
            // A null list means no entries were serialized; an empty list is created so
            // AssetInfoList never returns null, and there is nothing to cache.
            if (assetInfoList == null)
            {
                // create asset buffer
                assetInfoList = new List<AssetInfo>();
            }
            else
            {
                foreach (AssetInfo info in assetInfoList)
                {
                    // Indexer assignment rather than Add: when two entries share a Name, the later
                    // one in the list wins instead of throwing.
                    assetInfoCacheDict[info.Name] = info;
                }
            }
        }
    }
    [Serializable]
    public class RH_SO_CharacterInfo : ScriptableObject
    {
        [SerializeField]
        private string characterName;
        [SerializeField]
        private CHARACTER type;
        [SerializeField]
        private MANAGER managerType;
        [SerializeField]
        private GameObject prefeb;
        [SerializeField]
        private GameObject ui_Prefeb;

        public string Name
        {
            get { return characterName; }
        }
        public CHARACTER Type
        {
            get { return type; }
        }
        public MANAGER ManagerType
        {
            get { return managerType; }
        }
        public GameObject Prefeb
        {
            get { return prefeb; }
        }
        public GameObject UI_Prefeb
        {
            get { return ui_Prefeb; }
        }
    }
}
