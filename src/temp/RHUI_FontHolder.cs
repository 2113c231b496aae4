/*
 * Holds the NGUI font, size and color chosen in the inspector for each kind of UI label, and
 * indexes them by LABEL_TYPE in Awake so other code can look them up by label type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace temp
{
    public class RHUI_FontHolder : MonoBehaviour
    {

        /// <summary>
        /// Serializable so that each nested entry can be edited in the inspector; the color
        /// defaults to opaque white.
        /// </summary>
        [System.Serializable]
        public class UIFontInfo
        {
            public UIFont font;
            public float fontSize;
            public Color fontColor = new Color(1f, 1f, 1f, 1f);
        }

        public UIFontInfo DialogSpeaker;
        public UIFontInfo DialogString;

        public UIFontInfo LoadingTip;

        public UIFontInfo EpisodeAchievement;
        public UIFontInfo EpisodeAchievementResult;

        public UIFontInfo MessagePopup;
        public UIFontInfo MessageReward;
        public UIFontInfo MessageMiniPopup;

        /// <summary>
        /// Empty until MakeDict runs in Awake, so lookups made before then find no entries.
        /// </summary>
        public Dictionary<LABEL_TYPE, UIFontInfo> fontInfoDict = new Dictionary<LABEL_TYPE, UIFontInfo>();

        void Awake()
        {
            MakeDict();
        }

        /// <summary>
        /// Assigns by key, so calling it again after the inspector fields change refreshes each
        /// entry without adding duplicates.
        /// </summary>
        public void MakeDict()
        {
            fontInfoDict[LABEL_TYPE.DialogSpeaker] = DialogSpeaker;
            fontInfoDict[LABEL_TYPE.DialogString] = DialogString;

            fontInfoDict[LABEL_TYPE.LoadingTip] = LoadingTip;

            fontInfoDict[LABEL_TYPE.EpisodeAchievement] = EpisodeAchievement;
            fontInfoDict[LABEL_TYPE.EpisodeAchievementResult] = EpisodeAchievementResult;

            fontInfoDict[LABEL_TYPE.MessagePopup] = MessagePopup;
            fontInfoDict[LABEL_TYPE.MessageReward] = MessageReward;
            fontInfoDict[LABEL_TYPE.MessageMiniPopup] = MessageMiniPopup;
        }
    }
}
