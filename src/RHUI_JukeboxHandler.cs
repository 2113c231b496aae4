/*
 * Runs the jukebox screen. Start builds the scrollable song list, and cells report a selection
 * through SetSelectCell, which stores it in standByPlayID. PlayJukeBox then starts, restarts or
 * resumes playback. jukeboxState decides what PlayJukeBox and Update do; in Play, Update moves the
 * slider and treats stopped audio as the end of the song. Starting plays the needle intro
 * animation, delays the sound by its length and then loops the record rotation; pausing and ending
 * play the outro.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RHUI_JukeBoxHandler : MonoBehaviour
{
	private enum JUKEBOX_STATE
	{
		Play,
		Pause,
		Stop,
	}

	// for scroll view
	public UIDraggablePanel daggablePanel;
	public UIGrid listViewParent;
	public GameObject listViewEmptyCell;
	public GameObject listViewTitleCell;
	public GameObject listViewMusicCell;

	// for jukebox
	public UISlider uiSlider;
	public AudioSource audioSource;
	public RHUI_JukeboxButton playButton;
	public RHUI_JukeboxButton pauseButton;
	private RHUI_JukeboxCellInfo prevPlayingMusicObj = null;
	public Animation playBarAnim;
	public Animation lpRotationAnim;
	[HideInInspector]
	public string playingMusciID = string.Empty;

	private List<GameObject> totalCellList = new List<GameObject>(100);
	private JUKEBOX_STATE jukeboxState = JUKEBOX_STATE.Stop;
	private float pauseTime;
	private float playedMusicLenth;	// for slider
	private int totalCellNum;
	private string standByPlayID;
	private GameObject prevHighlightCell;
	private GameObject highlightCell;	// the cell that change blue color
	private GameObject playedCell;		// the cell that played jukebox music
	
	void Start ()
	{		
		CreateMusicListView();
	}

	void Update ()
	{
		if (jukeboxState == JUKEBOX_STATE.Play)
		{
			if (audio.isPlaying)
			{
				// The slider runs from 0 to 1 over the clip: 30 s into a 120 s clip gives 0.25.
				uiSlider.sliderValue = audio.time / playedMusicLenth;
			}
			// 再生が終了したなら
			else if (!audio.isPlaying && audio.clip != null)
			{
				// PauseJukeBox sets Pause before pausing the audio, so a paused source, which is
				// not playing, never lands here.
				PlayEndJukeBox();
			}
		}
	}
	
	/// <summary>
	/// Clicking a cell only selects it; playback starts later in PlayJukeBox, which reads
	/// standByPlayID.
	/// </summary>
	private void SetSelectCell(object cell)
	{
		highlightCell = (GameObject)cell;

		// stand by song
		var cellInfo = highlightCell.GetComponent<RHUI_JukeboxCellMessage>();
		if (cellInfo != null)
		{
			standByPlayID = cellInfo.musicID;
		}
	}

	#region JukeBox play behavior
	private void PlayJukeBox()
	{
		// Resuming needs the selected ID to equal the paused one, and any other selection restarts
		// from the beginning. In Stop with no new selection, the last played ID is replayed. In
		// Play, nothing is started.
		if (jukeboxState == JUKEBOX_STATE.Pause)
		{
			// 停止した曲が再度、曲が選択された場合 
			if (standByPlayID.CompareTo(playingMusciID) == 0)
			{
				ResumeJukeBox();
			}
			// 停止した曲が出なかった場合
			else
			{
				PlayMusic();
			}
		}
		else if (jukeboxState == JUKEBOX_STATE.Stop)
		{
			// 停止した曲が有り、選択し直さなかった場合
			if (playingMusciID != string.Empty && standByPlayID == string.Empty)
			{
				standByPlayID = playingMusciID;
				PlayMusic();
			}
			else
			{ 
				PlayMusic();
			}
		}

		// SetStartPlayState has already updated playingMusciID, so the view centres on the song
		// now playing. That ID must have a cell, because FindCell returns null otherwise and
		// MoveToCenterScrollView throws on it.
		MoveToCenterScrollView(playingMusciID);
	}

	private void PlayMusic()
	{
		SetStartPlayState();
		var introLength = SetPlayBarIntroClips();
		
		playBarAnim.Play();
		// The sound waits for the niddle_intro length, so it begins when the intro animation ends.
		audio.PlayDelayed(introLength);
		StartCoroutine("PlayLPRotateAnimation");
	}

	private IEnumerator PlayLPRotateAnimation()
	{
		// Waits the same intro length that delays the sound before looping the rotation; with no
		// niddle_intro state, the wait is zero.
		var duration = 0.0f ;
		foreach( AnimationState state in  playBarAnim)
		{
			if (state.clip.name == "niddle_intro")
			{
				duration = state.length;
			}
		}

		yield return new WaitForSeconds(duration);

		lpRotationAnim.enabled = true;
		lpRotationAnim.clip.wrapMode = WrapMode.Loop;
		
		foreach(AnimationState state in lpRotationAnim)
		{
			state.enabled = true;
		}

		lpRotationAnim.Play();
	}

	private void PauseJukeBox()
	{
		jukeboxState = JUKEBOX_STATE.Pause;
		audio.Pause();

		lpRotationAnim.enabled = false;
		foreach (AnimationState state in lpRotationAnim)
		{
			state.enabled = false;
		}
		lpRotationAnim.Stop();

		SetPlayBarOutorClips();
		playBarAnim.Play();
		// pauseTime is read after Pause so that ResumeJukeBox can put the play position back.
		pauseTime = audio.time;
	}
	private void ResumeJukeBox()
	{
		jukeboxState = JUKEBOX_STATE.Play;
		audio.time = pauseTime;
		var introLength = SetPlayBarIntroClips();
		playBarAnim.Play();
		// Unlike PlayMusic, the sound restarts at once while the intro animation plays over it.
		audio.Play();
		StartCoroutine("PlayLPRotateAnimation");
	}

	public void StopJukeBox()
	{
		lpRotationAnim.enabled = false;
		lpRotationAnim.Stop();
		SetFinishPlayeState();
		// StopCoroutine by name only stops coroutines started with the same name string, which
		// PlayMusic and ResumeJukeBox use.
		StopCoroutine("PlayLPRotateAnimation");
		StartCoroutine(SetPlayBarDefaultPosition());
		// 	途中でmodeが替わったら止める
		audio.Stop();
	}

	public void PlayEndJukeBox()
	{
		lpRotationAnim.enabled = false;
		lpRotationAnim.Stop();
		SetFinishPlayeState();
		StopCoroutine("PlayLPRotateAnimation");
		SetPlayBarOutorClips();
		playBarAnim.Play();
		audio.Stop();
	}

	IEnumerator SetPlayBarDefaultPosition()
	{
		// Waiting a frame before and after setting every state's time to 0 leaves the play bar at
		// the first frame of its clips, then stops it.
		yield return null;
		playBarAnim.Play();
		foreach (AnimationState state in playBarAnim)
		{
			state.time = 0.0f;
		}
		yield return null;
		playBarAnim.Stop();
	}

	private float SetPlayBarIntroClips()
	{
		// Enables only niddle_intro, makes it the clip that Play uses, and returns its length; the
		// length is 0 if no state has that name.
		var playedMusicCellIntroLength = 0.0f;
		foreach( AnimationState state in  playBarAnim)
		{
			if (state.clip.name == "niddle_intro")
			{
				state.enabled = true;
				playedMusicCellIntroLength = state.length;
				playBarAnim.clip = state.clip;
			}
			else if (state.clip.name == "niddle_outro")
			{
				state.enabled = false;
			}
		}
		return playedMusicCellIntroLength;
	}

	private void SetPlayBarOutorClips()
	{
		foreach( AnimationState state in playBarAnim)
		{
			if (state.clip.name == "niddle_intro")
			{
				state.enabled = false;
			}
			else if (state.clip.name == "niddle_outro")
			{
				state.enabled = true;	
				playBarAnim.clip = state.clip;
			}
		}
	}

	private void SetStartPlayState()
	{	
		// get SongInfo from standByPlayID
		var songInfo = RHSMainManager.Instance.GetSongInfo(standByPlayID);
		// Resources.Load returns null for a missing file, so the cast gives null and
		// targetClip.length further down throws.
		var targetClip = (AudioClip)Resources.Load(songInfo.soundFileName);

		// 曲情報、再生情報の初期化と記憶
		if (playedCell  != null)
		{
			playedCell.SendMessage("InactivePlayMark");
		}
				
		// 直前にアクティブ化した「最後にプレイした曲」のセルをとっておく
		// 待機してる曲のセルが取れずにいる場合(りすとからの探索を行って取得できてるときは戻らない)
		if (highlightCell == null)
		{
			// With no clicked cell, the cell is found by ID and highlighted; a null result from
			// FindCell makes the next SendMessage throw.
			highlightCell = FindCell(standByPlayID);
			highlightCell.SendMessage("ActiveHighlight");
		}
		highlightCell.SendMessage("ActivePlayMark");
		// 仕舞う今のいまプレイしてるもの
		playedCell = highlightCell;
			
		// 再生情報のリセット
		audio.clip = targetClip;
		audio.time = 0.0f;
		pauseTime = 0.0f;
		// for slider
		playedMusicLenth = targetClip.length;

		// select table
		playingMusciID = standByPlayID;
		RHUI_UIData.Instance.SaveJukebox(playingMusciID);
		jukeboxState = JUKEBOX_STATE.Play;
	}
	/// <summary>
	/// 曲の終了状態に移行するかの確認
	/// </summary>
	private void SetFinishPlayeState()
	{
		// playingMusciID is kept, which lets PlayJukeBox replay the same song from Stop when
		// nothing new is selected.
		if (playedCell  != null)
		{
			playedCell.SendMessage("InactivePlayMark");
		}
		pauseButton.InActiveButton();
		playButton.ActiveButton();
		uiSlider.sliderValue = 0.0f;
		audioSource.clip = null;

		playedCell = null;
		jukeboxState = JUKEBOX_STATE.Stop;
	}
	#endregion
	#region createScrollView
	private void CreateMusicListView()
	{
		const int capacity = 3;// groupNum* difficultyNum
		const int cellNumByOneOct = 15;	// 1Octで使われるCellの数（TitleおよびPadを含む）
		const int musicCount = 2;		// 1つの難易度あたりで収録されている楽曲数
		const int totalCellCount = 100;	// 全てのCellのNameタグ検索の都合上、数に開きを作る

		// Cell names count up from 100, so every name up to item999 has three digits and a sort by
		// name keeps creation order; starting lower, item99 would sort after item100.
		var createCount = totalCellCount;

		// Each of the 4 x 3 groups gets two pad cells, the second carrying a title cell, then one
		// music cell per track in the list returned for that group.
		for (var i = 0; i < 4; i++)
		{
			for (var g = 0; g < capacity; g++)
			{
				var trackPlayList = RHSMainManager.Instance.GetJukeboxList(i + 1, g + 1);

				// m = 2
				for( var count = 0; count < musicCount; count++ )
				{ 
					var cell = RHUI_ScrollViewCreator.CreateCellWithComponent(listViewParent.gameObject, listViewEmptyCell, "item" + createCount.ToString(), daggablePanel);
					RHUI_ScrollViewCreator.AddNameCheckerComponent(cell, i);
					if (IsSecond(count))
					{
						var title = RHUI_ScrollViewCreator.CreateCell(cell, listViewTitleCell);
						var titleInfo = title.GetComponent<RHUI_CellTitleInfo>();
					}
					createCount++;
				}

				for (int c = 0; c < trackPlayList.Count; ++c)
				{
					var musicCell = RHUI_ScrollViewCreator.CreateCellWithComponent(listViewParent.gameObject, listViewMusicCell, "item" + createCount.ToString(), daggablePanel);
					var musicCellInfo = musicCell.GetComponent<RHUI_JukeboxCellInfo>();
					var musicInfo = trackPlayList[c];
					musicCellInfo.SetCellInfo(musicInfo.title, musicInfo.songID);
					RHUI_ScrollViewCreator.AddNameCheckerComponent(musicCell, i);
					totalCellList.Add(musicCell);
					createCount++;
				}
			}
		}
		listViewParent.sorted = true;
		listViewParent.enabled = true;
		// Counts every created cell, pads and titles included: 12 groups of 2 pads and 3 tracks
		// end at item159, so totalCellNum is 60.
		totalCellNum = createCount - totalCellCount;
	}

	// scroll
	private void MoveToCenterScrollView(string musicID)
	{
		Transform trans = null;
		var cell = FindCell(musicID);
		trans = cell.transform;

		var panel = daggablePanel.gameObject.GetComponent<UIPanel>();
		var pos = trans.localPosition;
		var oneCellDistance = listViewParent.cellHeight;
		// Cells lie at negative y, one cellHeight apart. With cellHeight 100 and 60 cells, a cell
		// above y -400 pins the view to the top. A cell whose y minus 400 is below -6000 pins it
		// at 100 x (60 - 8) = 5200. Otherwise a cell at -1000 gives pos.y -600, which becomes the
		// clip centre while the panel moves to +600.
		const int maxCellNumOnScreen = 4;

		// 予測上、給餌と真ん中に持ってくる
		if ( pos.y > -1f * oneCellDistance * maxCellNumOnScreen )
		{
			var ypos = 0f;
			panel.clipRange= new Vector4(panel.clipRange.x, ypos, panel.clipRange.z, panel.clipRange.w);
			daggablePanel.transform.localPosition = new Vector3(daggablePanel.transform.localPosition.x, ypos, daggablePanel.transform.localPosition.z);
		}
		else if (pos.y - oneCellDistance * maxCellNumOnScreen < -1f * oneCellDistance * totalCellNum)
		{
			var ypos = (oneCellDistance * (totalCellNum - maxCellNumOnScreen * 2));
			panel.clipRange = new Vector4(panel.clipRange.x, -1f * ypos, panel.clipRange.z, panel.clipRange.w);
			daggablePanel.transform.localPosition = new Vector3(daggablePanel.transform.localPosition.x, ypos, daggablePanel.transform.localPosition.z);
		}
		else
		{
			pos.y +=  (oneCellDistance * maxCellNumOnScreen);
			panel.clipRange = new Vector4(panel.clipRange.x, pos.y, panel.clipRange.z, panel.clipRange.w);
			daggablePanel.transform.localPosition = new Vector3(daggablePanel.transform.localPosition.x, -pos.y, daggablePanel.transform.localPosition.z);
		}
	}

	private GameObject FindCell(string musicID)
	{
		GameObject foundCell = null;
		// Passing true also searches inactive cells. The first cell with a matching ID wins, and
		// null means no cell matched.
		var components = listViewParent.GetComponentsInChildren<RHUI_JukeboxCellMessage>(true);
		foreach( var component in components)
		{
			if (component.musicID == musicID)
			{
				foundCell = component.gameObject;
				break;
			}
		}
		return foundCell;
	}

	/// <summary>
	/// RHUI_JukeboxMessage sends this name once on its first Update, after Start has built the
	/// list.
	/// </summary>
	private void ActiveLastPlayedMusicCell()
	{
		// ストアされてる曲ID をとる（ なかったら初期値を使う）
		var last = RHUI_UIData.Instance.jukeboxLastSelectedMusic;

		// With nothing stored, a fixed default ID is staged without highlighting or scrolling.
		if (last == string.Empty)
		{
			standByPlayID = "0101";
			return;
		}

		var targetCell = FindCell(last);

		if (targetCell != null)
		{
			standByPlayID = last;
			highlightCell = targetCell;
			// 探し当たった場合はハイライタ
			var cellInfo = highlightCell.GetComponent<RHUI_JukeboxCellInfo>();
			if (cellInfo != null)
			{
				cellInfo.ActiveHighlight();

				MoveToCenterScrollView(last);
			}
		}
	}
	#endregion
	#region integer
	bool IsFirst( int value )
	{
		return ( value == 0 ) ? true : false;
	}

	bool IsSecond( int value )
	{
		return ( value == 1 ) ? true : false;
	}

	bool IsSame( int target1, int target2 )
	{
		return  ( target1.CompareTo( target2 ) == 0 ) ? true : false;
	}
	#endregion
}
