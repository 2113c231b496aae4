/*
 * When enabled, shows the button sprite only when its configured channel and episode are both the
 * current ones, so among one channel's buttons only the current episode's shows it.
 */
using UnityEngine;

public class RHUI_SetActiveEpisodeButtonSprite : MonoBehaviour
{

	private UISprite buttonSprite;

	public  USER_SELCTED_CHARCTER channel;
	public  EPISODE_STATE episode;

	// Use this for initialization
	void OnEnable()
	{
		buttonSprite = gameObject.GetComponent<UISprite>();

		if (buttonSprite != null)
		{
			SetActiveButtonSprite();
		}
		else
		{
			Debug.Log("ERROR!!! UISprite is NULL!!!");
		}

	}

	private void SetActiveButtonSprite()
	{
		if (channel == RHUI_ChannelInfo.CurrentChannel && episode == RHUI_Episode.curEpState)
		{
			buttonSprite.enabled = true;
		}
		else
		{
			buttonSprite.enabled = false;
		}
	}

}
