// Stand-in for the game's Android plug-in com.ronnie.systemlang.MainActivity (device side): answers this machine's language.
using System.Globalization;

namespace com.ronnie.systemlang
{
    public class MainActivity
    {
        // The language as SYSTEM_LANGUAGE names it: Korean, Japanese, Taiwan, else English.
        public string GetSystemLang()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            switch (culture.TwoLetterISOLanguageName)
            {
                case "ko": return "Korean";
                case "ja": return "Japanese";
                case "zh": return culture.Name == "zh-TW" ? "Taiwan" : "English";
                default: return "English";
            }
        }
    }
}
