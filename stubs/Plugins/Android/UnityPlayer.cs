// Stand-in for the game's Google Play Games activity (com.unity3d.player.UnityPlayer.currentActivity, device side): signs one player in at once; answers through FROMJAVA_* messages.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        // Each look-up finds a fresh activity (a new start of the app).
        public static GPGMainActivity currentActivity
        {
            get { return new GPGMainActivity(); }
        }
    }

    // One signed-in player, "player1"; a leaderboard holds the best score this player submitted to it;
    // the gift inbox holds one gift.
    public class GPGMainActivity
    {
        const string Receiver = "(Helper)RH_SocialGameService";
        readonly Dictionary<string, int> best = new Dictionary<string, int>();

        // As UnitySendMessage from the Java side: delivered a moment later on the game's thread; an object that
        // is not there (or not active) then gets nothing.
        static void Send(string message, string text)
        {
            if (messenger == null)
            {
                GameObject go = new GameObject("GPGS messenger");
                Object.DontDestroyOnLoad(go);
                messenger = go.AddComponent<Messenger>();
            }
            messenger.StartCoroutine(Deliver(message, text));
        }

        static Messenger messenger;

        class Messenger : MonoBehaviour { }

        static IEnumerator Deliver(string message, string text)
        {
            yield return new WaitForSeconds(0.5f);
            GameObject receiver = GameObject.Find(Receiver);
            if (receiver == null)
            {
                Debug.LogError("UnitySendMessage: object " + Receiver + " not found");
                yield break;
            }
            receiver.SendMessage(message, text);
        }

        // id!@><rank!@><score!@><name!@><imgURL, as the game's parser reads it.
        static string Record(int rank, int score)
        {
            return string.Join("!@><", "player1", rank.ToString(), score.ToString(), "Player", "None");
        }

        public void Initialize()
        {
            Send("FROMJAVA_SetUserInfo", Record(0, 0));
        }

        public void DisplayAchievementPage()
        {
            Debug.Log("GPGS: achievement page");
        }

        public void UnlockAchievement(string achievementID)
        {
            Debug.Log("GPGS: unlock " + achievementID);
        }

        public void SubmitAchievementScore(string achievementID, int score)
        {
            Debug.Log("GPGS: achievement score " + achievementID + " " + score);
        }

        public void DisplayLeaderboardPage()
        {
            Debug.Log("GPGS: leaderboard page");
        }

        public void SubmitLeaderboardScore(string leaderboardID, int score)
        {
            if (!best.ContainsKey(leaderboardID) || best[leaderboardID] < score)
                best[leaderboardID] = score;
        }

        public void LoadLeaderboardList(string leaderboardID)
        {
            if (best.ContainsKey(leaderboardID))
                Send("FROMJAVA_SetTopPlayerList", Record(1, best[leaderboardID]));
            Send("FROMJAVA_LoadLeaderboardState", "Y");
        }

        public void DisplayGiftSendPage()
        {
            Debug.Log("GPGS: gift send page");
        }

        public void DisplayGiftWishPage()
        {
            Send("FROMJAVA_WishSend", "Y");
        }

        public void DisplayGiftInboxPage()
        {
            Send("FROMJAVA_ReceiveGift", "Y");
        }
    }
}
