/*
 * Shows one character object from characterList per play mode and keeps the chosen character for
 * TrackPlay and RandomPlay in separate static holders. OnEnable shows the stored character again,
 * and OnDisable saves it through RHUI_UIData. A button selection switches the character only when
 * it differs from the one already stored for the current mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_CharacterSelect : MonoBehaviour
{
	private enum CHARACTER_BUTTON_STATE
	{
		Button1,
		Button2,
		Button3,
		Button4,
	}

	public List<GameObject> characterList;

	void OnEnable()
	{	
		// 各シーン（ランキングモード、プラクティスモード）読み出した最後のキャラを設定
		if (RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay)
		{
			ActiveSelectedCharacter( RHUI_PracticeCharacterSelectInfo.CurCharacter );
		}
		else if (RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.RandomPlay)
		{
			ActiveSelectedCharacter( RHUI_RankingCharacterSelectInfo.CurCharacter );
		}
	}

	void OnDisable()
	{
		if (RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay)
		{
			// プラクティスモードの場合、選択キャラを記憶する
			RHUI_UIData.Instance.SaveTrackPlay( RHUI_PracticeCharacterSelectInfo.CurCharacter );
		}
		else if (RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.RandomPlay)
		{
			// ランキングモードの場合、選択キャラを記憶する
			RHUI_UIData.Instance.SaveRandomPlay( RHUI_RankingCharacterSelectInfo.CurCharacter );
		}
	}
	
	/// <summary>
	/// キャラクター選択ボタンが押されたら、対応したキャラクターを表示する
	/// </summary>
	private void SelectCharacter( object value )
	{
		// The argument must be a boxed int, because unboxing any other type throws
		// InvalidCastException.
		USER_SELCTED_CHARCTER btnState = (USER_SELCTED_CHARCTER)(int)value;
	
		if (RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay)
		{
			// プラクティスモードの場合			
			if ( btnState != RHUI_PracticeCharacterSelectInfo.CurCharacter )
			{
				ActiveSelectedCharacter( btnState );
			}		
		}
		else if (RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.RandomPlay)
		{
			// ランキングモードの場合			
			if ( btnState != RHUI_RankingCharacterSelectInfo.CurCharacter )
			{
				ActiveSelectedCharacter( btnState );
			}
		}
	}

	public void ActiveSelectedCharacter( USER_SELCTED_CHARCTER activeCharacter )
	{
		// アクティブにしていたオブジェクトを非アクティブに、対象のキャラクターをアクティブに切り替える
		if ( RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay )
		{
			// The object at the stored index is hidden before the stored value changes, so the old
			// and new entries are not left visible together. In any other scene state, the new
			// object is shown without hiding or storing anything.
			characterList[(int)RHUI_PracticeCharacterSelectInfo.CurCharacter].SetActive(false);

			RHUI_PracticeCharacterSelectInfo.CurCharacter = activeCharacter;
		}
		else if ( RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.RandomPlay )
		{
			characterList[(int)RHUI_RankingCharacterSelectInfo.CurCharacter].SetActive(false);

			RHUI_RankingCharacterSelectInfo.CurCharacter = activeCharacter;
		}
		characterList[(int)activeCharacter].SetActive(true);
	}

	public void InactiveSelectedAllCharacter()
	{
		foreach (GameObject obj in characterList)
		{
			obj.SetActive(false);
		}
	}
}
