/*
 * Shows or hides the Prev and Next arrow objects, indexed by CHANNEL_BUTTON value, for the given
 * channel. For Ann and Wayne it also shows the lock object when the data manager reports the
 * matching mode as disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_ChannelSelectButtons : MonoBehaviour
{
	public List<GameObject> selectButtonList = null;
	public GameObject lockOnObj = null;

	/// <summary>
	/// チャンネル選択に関して、各チャンネルに合わせた矢印ボタンを使えるように調節する
	/// ・アンの時は、かつ、到達ランクに当該モードに突入できるかによって次への矢印が違う
	/// それ以外のチャンネルは、通常の（カッコタフの時の操作の様）に動作
	/// </summary>
	public void SetActiveChannelButtons(USER_SELCTED_CHARCTER nowCharacter)
	{
		if (selectButtonList.Count == 0)
		{
			return;
		}
		// ランクに到達したらと、それ以外をメソッドで処理しているのは、
		// 今後、他のキャラも機能制限をするかもしれないから
		if (nowCharacter == USER_SELCTED_CHARCTER.Ann)
		{
			// Ann gets no Prev arrow and Wayne gets both arrows. Numi gets no Next arrow, and
			// every other channel shows every button; in those last two cases lockOnObj keeps
			// whatever state it had.
			SetEnabelButton(false, UI_SCENE_STATE.TrackPlay);
		}
		else if (nowCharacter == USER_SELCTED_CHARCTER.Wayne)
		{
			SetEnabelButton(true, UI_SCENE_STATE.RandomPlay);
		}
		else if (nowCharacter == USER_SELCTED_CHARCTER.Numi)
		{
			selectButtonList[(int)CHANNEL_BUTTON.Prev].SetActive(true);
			selectButtonList[(int)CHANNEL_BUTTON.Next].SetActive(false);
		}
		else
		{
			foreach (GameObject button in selectButtonList)
			{
				button.SetActive(true);
			}
		}
	}
	/// <summary>
	/// アンのチャンネルの時に、戻るボタンと次へボタンを出す項目を調整
	/// </summary>
	private void SetEnabelButton(bool prev, UI_SCENE_STATE modeEnabled)
	{
		selectButtonList[(int)CHANNEL_BUTTON.Prev].SetActive(prev);
		selectButtonList[(int)CHANNEL_BUTTON.Next].SetActive(true);

		// 次への矢印の状況を見て、当該モードに進めるかどうかの「？」アイコンを出すか「其れがらくロック」として出す
		var isModeEnabled = RHSMainManager.Instance.dataManager.GetModeEnabled(modeEnabled);
		if(isModeEnabled)
		{
			lockOnObj.SetActive(false);
		}
		else
		{
			lockOnObj.SetActive(true);
		}
	}
}
