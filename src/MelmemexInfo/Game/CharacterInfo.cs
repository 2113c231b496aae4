/*
 * Holds static lookup tables from game enums to fixed data: backgrounds to resource name strings,
 * managers to RHManaerInfo, and player characters to RHCharacterInfo. Each table is built once in
 * its class's static constructor before first use. Every read returns that same dictionary
 * instance. Each character entry names a defaultManager, and every such value is one of the
 * manager table's keys.
 */
using System.Collections.Generic;
using UnityEngine;
using Melmemex.ScriptableObjects;

namespace MelmemexInfo.Game
{
    public class BackgroundInfo
    {
        private static Dictionary<BACKGROUND, string> resourceName;
        static BackgroundInfo()
        {
            // Dictionary.Add throws on a duplicate key, so a BACKGROUND value listed twice would
            // make the type initializer fail and every later access to BackgroundInfo throw.
            Dictionary<BACKGROUND, string> dic = new Dictionary<BACKGROUND, string>();
            dic.Add(BACKGROUND.ArcadeCenter, "ArcadeCenter");
            dic.Add(BACKGROUND.Buddahandsome, "Buddahandsome");
            dic.Add(BACKGROUND.Cherryblossom, "Cherryblossom");
            dic.Add(BACKGROUND.MiniAnn, "MiniAnn");
            dic.Add(BACKGROUND.Nightmare, "Nightmare");
            dic.Add(BACKGROUND.RockSprit, "RockSprit");
            // Callers get this string, not the enum name, and here the letter case differs from
            // the enum member.
            dic.Add(BACKGROUND.SexyAnn, "Sexyann");
            dic.Add(BACKGROUND.SpaceAttack, "SpaceAttack");
            dic.Add(BACKGROUND.zdragon, "zdragon");
            dic.Add(BACKGROUND.Cherryblossom_level6, "Cherryblossom_level6");
            dic.Add(BACKGROUND.SpaceAttack_level6, "SpaceAttack_level6");
            dic.Add(BACKGROUND.Nightmare_level6, "Nightmare_level6");
            dic.Add(BACKGROUND.Halloween, "Halloween");
            dic.Add(BACKGROUND.Halloween_level6, "Halloween_level6");
            dic.Add(BACKGROUND.Yingyang, "Yingyang");
            dic.Add(BACKGROUND.Shine, "Shine");
            resourceName =	dic;
        }
        /// <summary>
        /// Indexing with a BACKGROUND value not added above throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<BACKGROUND, string> ResourceName
        {
            get { return resourceName; }
        }
    }
    public static class ManagerInfo
    {
        static ManagerInfo()
        {
            // One entry per MANAGER value shown here: name is display text, and prefebFilename is
            // kept exactly as written.
            Dictionary<MANAGER, RHManaerInfo> dic = new Dictionary<MANAGER, RHManaerInfo>();

            dic.Add(MANAGER.MISS_RABBIT,
                    new RHManaerInfo
                    {
                        managerEnum = MANAGER.MISS_RABBIT,
                        name = "Miss Rabbit",
                        prefebFilename = "Manager_Msravit",
                    }
                );
            dic.Add(
                   MANAGER.BURNING_HEART,
                   new RHManaerInfo
                   {
                       name = "Burning Heart",
                       prefebFilename = "Manager_BurningHeart"
                   }
               );

            dic.Add(
                   MANAGER.SHOEGUN,
                   new RHManaerInfo
                   {
                       managerEnum = MANAGER.SHOEGUN,
                       name = "Shogun",
                       prefebFilename = "Manager_Shogun"
                   }
               );

            dic.Add(
                   MANAGER.GALAXY_STAR,
                   new RHManaerInfo
                   {
                       managerEnum = MANAGER.GALAXY_STAR,
                       name = "Galaxy Star",
                       prefebFilename = "Manager_Galaxystar"
                   }
               );

            _infoDict = dic;
        }
        /// <summary>
        /// Declared after the static constructor but given no initializer, so the dictionary
        /// assigned there is not overwritten.
        /// </summary>
        private static Dictionary<MANAGER, RHManaerInfo> _infoDict;

        public static Dictionary<MANAGER, RHManaerInfo> infoDict
        {
            get { return _infoDict; }
        }
    }
    public static class PlayerCharacterInfo
    {
        static PlayerCharacterInfo()
        {
            // Every character starts with HP 100, and defaultManager pairs it with one manager,
            // e.g. MC_WAYNE with BURNING_HEART, which can be looked up in ManagerInfo.infoDict.
            Dictionary<CHARACTER, RHCharacterInfo> dic = new Dictionary<CHARACTER, RHCharacterInfo>();

            dic.Add(CHARACTER.JULY_ANN,
                    new RHCharacterInfo
                    {
                        HP = 100,
                        name = "July Ann",
                        prefebFilename = "Player_Ann",
                        defaultManager = MANAGER.MISS_RABBIT,
                    }
                );
            dic.Add(
                    CHARACTER.MC_WAYNE,
                    new RHCharacterInfo
                    {
                        characterEnum = CHARACTER.MC_WAYNE,
                        HP = 100,
                        name = "MC Wayne",
                        prefebFilename = "Player_McWayne",
                        defaultManager = MANAGER.BURNING_HEART,
                    }
                );
            dic.Add(
                    CHARACTER.SIMPLEY_LITA,
                    new RHCharacterInfo
                    {
                        characterEnum = CHARACTER.SIMPLEY_LITA,
                        HP = 100,
                        name = "Simply Lita",
                        prefebFilename = "Player_lita",
                        defaultManager = MANAGER.SHOEGUN,
                    }
                );
            dic.Add(
                    CHARACTER.DJ_NUMI,
                    new RHCharacterInfo
                    {
                        characterEnum = CHARACTER.DJ_NUMI,
                        HP = 100,
                        name = "DJ Numi",
                        prefebFilename = "Player_Numi",
                        defaultManager = MANAGER.GALAXY_STAR
                    }
                );

            _infoDict = dic;
        }
        private static Dictionary<CHARACTER, RHCharacterInfo> _infoDict;

        /// <summary>
        /// Returns the live dictionary, so changes made through it are seen by every caller.
        /// </summary>
        public static Dictionary<CHARACTER, RHCharacterInfo> infoDict
        {
            get { return _infoDict; }
        }
    }
}
