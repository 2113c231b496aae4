// Stand-in glue: the media half's state that EngineHost.Reset() clears (internal; see README.md).
namespace UnityEngine
{
    static class MediaHost
    {
        // A fresh start: PlayerPrefs read from the file again, assets and bundles loaded again, Random reseeded, audio unpaused.
        internal static void Reset()
        {
            PlayerPrefs.Reload();
            Resources.ClearCache();
            Random.seed = 0;
            AudioListener.Reset();
            Social.user = new LocalUser();
            AssetBundle.loaded.Clear();
        }
    }
}
