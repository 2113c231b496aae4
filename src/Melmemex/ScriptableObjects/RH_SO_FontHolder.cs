/*
 * Keeps per-label-type font settings (UIFont, size, colour) in a ScriptableObject and indexes them
 * by LABEL_TYPE through FontInfoDict. The serialized list is the source, and the dictionary is
 * rebuilt from it when Unity enables the asset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Melmemex.ScriptableObjects
{
    [Serializable]
    public class UIFontInfo
    {
        [SerializeField]
        private LABEL_TYPE type;
        [SerializeField]
        private UIFont font;
        /// <summary>
        /// The defaults of size 32 and opaque white apply to every entry created in code, including
        /// the ones seeded in OnEnable.
        /// </summary>
        [SerializeField]
        private float fontSize = 32.0f;
        [SerializeField]
        private Color fontColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        public UIFont Font
        {
            get { return font; }
        }
        public float FontSize
        {
            get { return fontSize; }
        }
        public Color FontColor
        {
            get { return fontColor; }
        }
        public LABEL_TYPE Type
        {
            get { return type; }
            set { type = value; }
        }
    }

    [Serializable]
    public class RH_SO_FontHolder : ScriptableObject
    {
        private Dictionary<LABEL_TYPE, UIFontInfo> fontInfoDict = new Dictionary<LABEL_TYPE, UIFontInfo>();

        [SerializeField]
        private List<UIFontInfo> fontInfoList;

        public Dictionary<LABEL_TYPE, UIFontInfo> FontInfoDict
        {
            get { return fontInfoDict; }
        }

        void OnEnable()
        {
            if (fontInfoList == null)
            {
                // create asset buffer
                fontInfoList = new List<UIFontInfo>();
                // Seeds one entry per LABEL_TYPE value in enum order, so a new asset gets a slot
                // for every label type.
                foreach (LABEL_TYPE type in (LABEL_TYPE[])Enum.GetValues(typeof(LABEL_TYPE)))
                {
                    fontInfoList.Add(new UIFontInfo { Type = type });
                }
            }
            else
            {
                foreach (UIFontInfo info in fontInfoList)
                {
                    // A later entry with the same Type overwrites an earlier one.
                    fontInfoDict[info.Type] = info;
                }
            }
        }
    }
}
