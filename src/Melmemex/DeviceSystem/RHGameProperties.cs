/*
 * Reads one XML text asset from Resources the first time any member of this class is used, and
 * keeps the values it finds as static path strings. The static constructor pulls each value from
 * an attribute of the first element with a given tag. It also builds one string-file path per
 * language that RHLocale.fontHolderResourceName lists. The other properties return fixed strings.
 * CurrentLocaleStringPath joins the two parts by looking up the language chosen by RHLocale. If
 * the asset, a tag or an attribute is missing, the static constructor throws, and the class cannot
 * be used afterwards.
 */
using UnityEngine;

using System.Xml;

using System.Collections.Generic;

using Melmemex;

namespace Melmemex.DeviceSystem
{
    public static class RHGameProperties
    {
        #region Static Value

        /// <summary>
        /// Resources path with no file extension, as Resources.Load expects.
        /// </summary>
        public const string gamePropertiesXmlPath = "GameXml/GameProperties";

        public static string NoteXmlPath = "";
        public static string MrAudioClipPath = "";

        public static string SongInfoXmlPath = "";
        public static string StageInfoXmlPath = "";
        public static string TrackInfoXmlPath = "";
        public static string RandomInfoXmlPath = "";

        /// <summary>
        /// Filled by the static constructor with exactly one entry per key of
        /// RHLocale.fontHolderResourceName.
        /// </summary>
        public static Dictionary<SYSTEM_LANGUAGE, string> StringXmlPaths = new Dictionary<SYSTEM_LANGUAGE, string>();


        /// <summary>
        /// Runs once, before the first access to any static member. If Resources.Load finds no
        /// asset it returns null, and reading .text then throws.
        /// </summary>
        static RHGameProperties()
        {
            TextAsset gamePropertiesAsset = Resources.Load<TextAsset>(gamePropertiesXmlPath);
            XmlDocument properties = new XmlDocument();
            properties.LoadXml(gamePropertiesAsset.text);

        
            NoteXmlPath = GetAttributeValue(properties, "ResourcesPath", "Note");
            MrAudioClipPath = GetAttributeValue(properties, "ResourcesPath", "MRSound");

            SongInfoXmlPath = GetAttributeValue(properties, "SongInfo", "File");
            StageInfoXmlPath = GetAttributeValue(properties, "StageInfo", "File");
            TrackInfoXmlPath = GetAttributeValue(properties, "TrackInfo", "File");
            RandomInfoXmlPath = GetAttributeValue(properties, "RandomInfo", "File");

            // The enum name is used as the XML tag. For example, the Korean key reads the File
            // attribute of the first Korean element. Taiwan needs its own element too, because it
            // is a key in the dictionary.
            foreach (SYSTEM_LANGUAGE locale in RHLocale.fontHolderResourceName.Keys)
            {
                string tagName = System.Enum.GetName(typeof(SYSTEM_LANGUAGE), locale);                
                StringXmlPaths[locale] = GetAttributeValue(properties, tagName, "File");
            }


        }
        #endregion


        public static string ItemElementsPath
        {
            get
            {
                return "ItemElements";
            }
        }

        public static string AssetBundleElementPath
        {
            get
            {
                return "AssetBundleElements";
            }
        }

        public static string LpPurchaseElementPath
        {
            get
            {
                return "ShopItems/CoinShopItems";
            }
        }

        public static string CashPurchaseElementPath
        {
            get
            {
                return "ShopItems/CashShopItems";
            }            
        }

        public static string PopupWindowElementPath
        {
            get
            {
                return "PopupWindowElements/PopupElement";
            }
        }


        public static string AndroidAssetPath
        {
            get
            {
                return "/mnt/sdcard/";
            }
        }        
        
        /// <summary>
        /// You May Load By Resource.load()
        /// </summary>
        public static string CurrentLocaleStringPath
        {
            get
            {
                // SystemLocale only ever returns a key of fontHolderResourceName. Those are the
                // same keys filled into StringXmlPaths, so this lookup finds an entry.
                return StringXmlPaths[RHLocale.SystemLocale];
            }
        }

        /// <summary>
        /// Takes the first element with the tag anywhere in the document, so later elements with
        /// the same tag are ignored. A missing element or attribute leaves a null that is then
        /// dereferenced.
        /// </summary>
        public static string GetAttributeValue(XmlDocument xml, string elementTagName, string attributeName)
        {
            XmlNode elementNode = xml.GetElementsByTagName(elementTagName)[0];

            return elementNode.Attributes[attributeName].Value;
        }
    }
}
