// Stand-in for the ad plug-in's Java bridge admob.AdMobPlugin (device side): ads load at once, an interstitial opens and closes at once; answers through FROMJAVA_* messages.
using UnityEngine;

namespace admob
{
    public class AdMobPlugin
    {
        readonly string receiver;

        // receiver: the GameObject that hears the plug-in (UnitySendMessage target).
        public AdMobPlugin(string receiver)
        {
            this.receiver = receiver;
        }

        void Send(string message, string text)
        {
            GameObject.Find(receiver).SendMessage(message, text);
        }

        public void InitializeBanner(string size, string orientation, string horizontal, string vertical)
        {
            Send("FROMJAVA_OnBannerLoaded", "true");
        }

        public void ShowBanner()
        {
            Debug.Log("AdMob: banner shown");
        }

        public void DestroyBanner()
        {
            Debug.Log("AdMob: banner hidden");
        }

        public void InitializeInterstitial()
        {
            Send("FROMJAVA_OnIADSLoaded", "true");
        }

        public void ShowInterstitial()
        {
            Debug.Log("AdMob: interstitial shown");
            Send("FROMJAVA_OnIADSOpened", "true");
            Send("FROMJAVA_OnIADSClosed", "true");
        }

        public void DestroyInterstitial()
        {
        }
    }
}
