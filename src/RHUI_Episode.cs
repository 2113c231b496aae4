/*
 * Splits three flat inspector lists (episode objects, active buttons and inactive buttons) into
 * four sublists each, indexed by channel value. ActiveEpisode then shows one episode and one
 * highlighted button for a channel. The chosen episode lives in the static curEpState, which every
 * instance shares. InitState must run before ActiveEpisode, because only InitState fills the
 * per-channel arrays. SetEpisodeState changes the episode, while ActiveEpisode leaves it as it is.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_Episode : MonoBehaviour
{
	public List<GameObject> episodeWholeList;
	public List<GameObject> activeButtonWholeList;
	public List<GameObject> inactiveButtonWholeList;

	private List<GameObject>[] episodeChangeTargetList = new List<GameObject>[4];
	private List<GameObject>[] activeButtonList = new List<GameObject>[4];
	private List<GameObject>[] inactiveButtonList = new List<GameObject>[4];
	public static EPISODE_STATE curEpState = EPISODE_STATE.Default;

	public static void CopyEpisodeState( EPISODE_STATE[] destEP, EPISODE_STATE[] sourceEP )
	{
		// CopyTo writes every source element starting at index 0; a destination shorter than the
		// source throws ArgumentException.
		sourceEP.CopyTo(destEP, 0);
	}

	public void InitState( EPISODE_STATE ep )
	{
		curEpState = ep;
		CategorizeObjectListFromChannel(ref episodeWholeList, ref episodeChangeTargetList);
		CategorizeObjectListFromChannel(ref activeButtonWholeList, ref activeButtonList);
		CategorizeObjectListFromChannel(ref inactiveButtonWholeList, ref inactiveButtonList);
	}

	public void ActiveEpisode( USER_SELCTED_CHARCTER curChannel, CHANNEL_BUTTON button = CHANNEL_BUTTON.Default )
	{
		SetActiveEpisode(curChannel, button);
		SetActiveEpisodeButtons(curChannel, button);
	}

	public void SetEpisodeState(EPISODE_STATE targetEpisode, RHUI_ChannelSelect channelSelector)
	{
		curEpState = targetEpisode;
	}

	public void SetEpisodeState(CHANNEL_BUTTON button, RHUI_ChannelSelect channelSelector)
	{


		// Any other button leaves curEpState unchanged.
		if (button == CHANNEL_BUTTON.Next)
		{
			curEpState = EPISODE_STATE.Episode1;
		}
		else if (button == CHANNEL_BUTTON.Prev)
		{
			curEpState = EPISODE_STATE.Episode3;
		}
	}
	/// <summary>
	/// 次のリストの状態から、更新用にキャラごとにリストを作り分ける
	/// </summary>
	private void CategorizeObjectListFromChannel(ref List<GameObject> wholeList, ref List<GameObject>[] targetList)
	{
		// １つのエピソード目安の数を取得するため、エピソード群の定義した分割数（capacity）を見て、4で割った商を算出
		var objectIndex = 0;
		var nextListIndex = 0;
		var listIndex = 0;
		if (wholeList.Count == 0)
		{
			return;
		}
		// Each sublist gets Count / 4 objects in order. With 12 objects capacity is 3, so indices
		// 0-2 go to list 0, 3-5 to list 1, and so on. Fewer than 4 objects gives capacity 0, and
		// the modulo throws DivideByZeroException. A count that 4 does not divide opens a fifth
		// list beyond the four-slot array.
		var capacity = wholeList.Count / 4;
		foreach (var obj in wholeList)
		{
			if (objectIndex % capacity == 0)
			{
				// listIndexには、listを作る毎に切り替わるので、１つのリストの中ではlistIndexは変わらない
				listIndex = nextListIndex;
				targetList[nextListIndex] = new List<GameObject>(capacity);
				nextListIndex++;
			}
			targetList[listIndex].Add(obj);
			objectIndex++;
		}
	}
	/// <summary>
	/// カレントチャンネルに合わせて、エピソードの表示オブジェクトをアクティブにする
	/// 常に３項目のオブジェクトしかない
	/// </summary>
	private void SetActiveEpisode(USER_SELCTED_CHARCTER currentChannel, CHANNEL_BUTTON button)
	{
		if (episodeWholeList.Count == 0)
		{
			return;
		}

		if (currentChannel != USER_SELCTED_CHARCTER.Default)
		{ 
			var c = (int)currentChannel;
			var e = (int)curEpState;

			// Each channel's sublist needs at least EPISODE_STATE.MaxValue entries; all of them
			// are hidden before one is shown.
			for (var i = 0; i < (int)EPISODE_STATE.MaxValue; i++)
			{
				// 毎回全ての識別都市表示対象のオブジェクトを非アクティブ化
				episodeChangeTargetList[c][i].SetActive(false);
			}
			// Default shows the stored episode, Next shows Episode1 and Prev shows Episode3, all
			// without updating curEpState.
			switch (button)
			{
				case CHANNEL_BUTTON.Default:
					episodeChangeTargetList[c][(int)curEpState].SetActive(true);
					break;
				case CHANNEL_BUTTON.Next:
					episodeChangeTargetList[c][(int)EPISODE_STATE.Episode1].SetActive(true);
					break;
				case CHANNEL_BUTTON.Prev:
					episodeChangeTargetList[c][(int)EPISODE_STATE.Episode3].SetActive(true);
					break;
				default:
					break;
			}
		}
	}
	
	private void SetActiveEpisodeButtons(USER_SELCTED_CHARCTER curChannel, CHANNEL_BUTTON button)
	{
		if ((activeButtonWholeList.Count == 0) || (inactiveButtonWholeList.Count == 0))
		{
			return;
		}

		if (curChannel != USER_SELCTED_CHARCTER.Default)
		{ 
			var c = (int)curChannel;
			var e = (int)curEpState;
			
			// Every episode first gets its inactive button. The chosen one then swaps to its
			// active button, following the same button rules as SetActiveEpisode.
			for ( var i = 0; i < (int)EPISODE_STATE.MaxValue; i++)
			{
				// 毎回全ての識別都市表示対象のオブジェクトを非アクティブ化
				inactiveButtonList[c][i].SetActive(true);
				activeButtonList[c][i].SetActive(false);
			}
			
			switch ( button )
			{
				case CHANNEL_BUTTON.Default:
					activeButtonList[c][e].SetActive(true);
					inactiveButtonList[c][e].SetActive(false);
				break;
				case CHANNEL_BUTTON.Next:
					e = (int)EPISODE_STATE.Episode1;
					activeButtonList[c][e].SetActive(true);
					inactiveButtonList[c][e].SetActive(false);
				break;
				case CHANNEL_BUTTON.Prev:
					e = (int)EPISODE_STATE.Episode3;
					activeButtonList[c][e].SetActive(true);
					inactiveButtonList[c][e].SetActive(false);
				break;
				default:
				break;
			}
		}
	}
}
