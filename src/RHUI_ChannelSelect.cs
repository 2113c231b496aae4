/*
 * Keeps a current and previous channel in the static RHUI_ChannelInfo and moves them one step
 * forward or back, wrapping at both ends. SetChannelState changes the pair first. ActiveChannel
 * then reads it to refresh the arrow buttons, turn on every noise object, hide the previous
 * channel's object and show the current one. IsPossibleOpenNextChannel maps the current channel to
 * a game mode and asks the data manager whether that mode is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_ChannelSelect : MonoBehaviour
{
	public RHUI_ChannelSelectButtons channelButtons;
	public List<GameObject> channelList;
	public List<GameObject> noiseList;

	// Start 初回起動時に本スクリプトを使用して初期化するための処理
	public void InitState(USER_SELCTED_CHARCTER channel)
	{
		// Setting both to the same value makes IsSamePrevCurrentChannel true and keeps the next
		// ActiveChannel from hiding anything.
		RHUI_ChannelInfo.CurrentChannel = RHUI_ChannelInfo.PrevChannel  =  channel;
	}
	/// <summary>
	/// チャンネルの状態をから、現在と前のチャンネルの状態を取得する
	/// </summary>
	public void SetChannelState(CHANNEL_BUTTON button)
	{
		switch (button) {
		case CHANNEL_BUTTON.Next:
			SetNextChannelState();
			break;
		case CHANNEL_BUTTON.Prev:
			SetPrevChannelState();
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// キャラクター選択状態から順方向に、現在（次）のキャラクター状態か前（次の次）のチャンネルを取得する
	/// </summary>
	private void SetNextChannelState()
	{
		// 現在のキャラを取得してから、
		RHUI_ChannelInfo.PrevChannel  = RHUI_ChannelInfo.CurrentChannel;

		// 次のキャラに切り替え
		RHUI_ChannelInfo.CurrentChannel++;

		// 順方向のキャラ選択状態が最大の時は、逆方向のキャラ選択状態の最小キャラへとつなげる
		if (RHUI_ChannelInfo.CurrentChannel == USER_SELCTED_CHARCTER.MaxValue)
		{
			// The enum increment is unchecked, so it is compared with MaxValue straight after and
			// replaced before anything reads it.
			RHUI_ChannelInfo.CurrentChannel = USER_SELCTED_CHARCTER.Numi;
		}
	}
	/// <summary>
	/// キャラクター選択状態から（元の状態を覚えつつ）逆方向に、現在（前）のキャラクター状態か次（前の前）のチャンネルを取得する
	/// </summary>
	private void SetPrevChannelState()
	{
		// 現在のキャラを取得してから、
		RHUI_ChannelInfo.PrevChannel  = RHUI_ChannelInfo.CurrentChannel;

		// 前のキャラに切り替え
		RHUI_ChannelInfo.CurrentChannel--;

		// 逆方向のキャラ選択状態が最小の時は、順方向のキャラ選択状態の最大キャラへとつなげる
		if ((int)RHUI_ChannelInfo.CurrentChannel < 0)
		{
			// The value is compared as an int because C# lets the enum decrement go below its
			// first value without any error.
			RHUI_ChannelInfo.CurrentChannel = USER_SELCTED_CHARCTER.Ann;
		}
	}

	public void ActiveChannel()
	{
		channelButtons.SetActiveChannelButtons(RHUI_ChannelInfo.CurrentChannel);

		foreach( GameObject noise in noiseList )
		{
			noise.SetActive(true);
		}
	
		if (RHUI_ChannelInfo.CurrentChannel != RHUI_ChannelInfo.PrevChannel)
		{
			InactiveChannel();
		}
		// An empty channelList skips showing altogether; otherwise the list is indexed by the
		// channel's int value and must have an entry for it.
		if (channelList.Count != 0)
		{
			var i = (int)RHUI_ChannelInfo.CurrentChannel;
			channelList[i].SetActive(true);
		}
	}

	private void InactiveChannel()
	{
		// A previous channel of Default is never used as an index, so nothing is hidden in that
		// case.
		if (RHUI_ChannelInfo.PrevChannel == USER_SELCTED_CHARCTER.Default)
		{
			return;
		}
		if (channelList.Count != 0)
		{
			int i = (int)RHUI_ChannelInfo.PrevChannel;
			channelList[i].SetActive(false);
		}
	}

	public bool IsSamePrevCurrentChannel()
	{	
		return (RHUI_ChannelInfo.CurrentChannel == RHUI_ChannelInfo.PrevChannel) ? true : false;
	}

	public bool IsPossibleOpenNextChannel()
	{
		// Ann needs TrackPlay, and Wayne or Lita need RandomPlay; any other channel keeps Default
		// and returns false without asking the data manager.
		var modeState = UI_SCENE_STATE.Default;
		switch (RHUI_ChannelInfo.CurrentChannel)
		{
			case USER_SELCTED_CHARCTER.Ann:
				modeState = UI_SCENE_STATE.TrackPlay;
				break;
			case USER_SELCTED_CHARCTER.Wayne:
				modeState = UI_SCENE_STATE.RandomPlay;
				break;
			case USER_SELCTED_CHARCTER.Lita:
				modeState = UI_SCENE_STATE.RandomPlay;
				break;
			default:
				break;
		}
			
		var isModeEnabled = false;
		if (modeState != UI_SCENE_STATE.Default)
		{
			isModeEnabled = RHSMainManager.Instance.dataManager.GetModeEnabled(modeState);
		}

		return isModeEnabled;
	}
}
