/*
 * Works out the device language once and caches it in a static field. It also loads and caches the
 * font holder asset for that language. SystemLocale asks Android for the language while the cache
 * still holds Default, then turns any language that is not a key of fontHolderResourceName into
 * English. FontHolder reads the cached field directly, not the property. If FontHolder is read
 * before SystemLocale, the field is still Default, so the English holder is loaded and kept.
 */
using UnityEngine;
using System.Collections.Generic;

using Melmemex.ScriptableObjects;

namespace Melmemex.DeviceSystem
{
    public class RHLocale : MonoBehaviour
    {
        #region Static Member

        protected static SYSTEM_LANGUAGE _systemLocale = SYSTEM_LANGUAGE.Default;
        protected static RH_SO_FontHolder _fontHolder = null;

        /// <summary>
        /// Taiwan points to the same asset path as Japanese. These keys also decide which languages
        /// get a string path in RHGameProperties.
        /// </summary>
        public static Dictionary<SYSTEM_LANGUAGE, string> fontHolderResourceName = new Dictionary<SYSTEM_LANGUAGE, string>()
        {
            {SYSTEM_LANGUAGE.Korean, "Prefebs/GameCore/FontHolders/FontHolder_Kr"},
            {SYSTEM_LANGUAGE.English, "Prefebs/GameCore/FontHolders/FontHolder_En"},
            {SYSTEM_LANGUAGE.Japanese, "Prefebs/GameCore/FontHolders/FontHolder_Jp"},
            {SYSTEM_LANGUAGE.Taiwan, "Prefebs/GameCore/FontHolders/FontHolder_Jp"}
        };



        #endregion

        #region Static Property


        public static SYSTEM_LANGUAGE SystemLocale
        {
            get 
            {
                // Default means the language has not been looked up yet, so the Android query runs
                // at most once while it succeeds.
                if (_systemLocale == SYSTEM_LANGUAGE.Default)
                {                    
                    _systemLocale = CheckSystemLanguage();
                    Debug.Log("changed locale : " + _systemLocale.ToString() + " checkSystemMessage");
                }
                // Any parsed language without a font holder entry is stored as English, so later
                // reads skip both checks.
                if(!fontHolderResourceName.ContainsKey(_systemLocale))
                {
                    Debug.Log(_systemLocale);
                    //지정되지 않은 언어이면 기본 언어 영어로 변환
                     _systemLocale = SYSTEM_LANGUAGE.English;
                   
                    Debug.Log("changed locale : " + _systemLocale.ToString() + " eky");
                }

                return _systemLocale;
            }
        }


        public static RH_SO_FontHolder FontHolder
        {
            get
            {
                // Loaded once. A later change of _systemLocale does not reload the holder.
                if (_fontHolder == null)
                {

                    if (fontHolderResourceName.ContainsKey(_systemLocale))
                    {
                        _fontHolder = Resources.Load<RH_SO_FontHolder>(fontHolderResourceName[_systemLocale]);
                    }
                    else
                    {
                        _fontHolder = Resources.Load<RH_SO_FontHolder>(fontHolderResourceName[SYSTEM_LANGUAGE.English]);
                    }
                }
                return _fontHolder;
            }
        }

        #endregion

        #region Static Method


        /// <summary>
        /// The Java method must return a string that exactly matches a SYSTEM_LANGUAGE name,
        /// otherwise Enum.Parse throws. This call needs the named Java class to be present on an
        /// Android device.
        /// </summary>
        protected static SYSTEM_LANGUAGE CheckSystemLanguage()
        {
            AndroidJavaObject mainJava = new AndroidJavaObject("com.ronnie.systemlang.MainActivity");

            return (SYSTEM_LANGUAGE)System.Enum.Parse(typeof(SYSTEM_LANGUAGE), mainJava.Call<string>("GetSystemLang"));
        }
        #endregion

    }
}
