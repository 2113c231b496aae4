/*
 * Sets up the social-service buttons each time this section is enabled. It forwards achievement
 * and leaderboard requests to the RH_SocialGameService helper.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_OptionPopupSocialService : MonoBehaviour {
    public List<GameObject> iOSButtonList;
    public List<GameObject> androidButtonList;

	// Use this for initialization
    void OnEnable()
    {
        SetButtons();
    }

    void SetButtons()
    {
        // Both lists are hidden first; as written, only the Android list is then shown, so the iOS
        // buttons stay hidden.
        SetAndroidSocialButtons(false);
        SetIosScocialButtons(false);
        SetAndroidSocialButtons(true);
    }

    void SetAndroidSocialButtons(bool enabled)
    {
        foreach(GameObject button in androidButtonList)
        {
            button.SetActive(enabled);
        }
    }

    void SetIosScocialButtons(bool enabled)
    {
        foreach (GameObject button in iOSButtonList)
        {
            button.SetActive(enabled);
        }
    }

    void OpenAchievement()
    {
        // The helper is fetched from the main manager on each call rather than cached.
        RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>().DisplayAchievementPage();
    }

    void OpenLeaderBoard()
    {
        RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>().DisplayLeaderboardPage();
    }
}
