/*
 * Runs the in-game pause menu. OnPause saves the current game state, switches to PAUSE, freezes
 * time and shows the grey background and pause screen. Resuming from PLAYING goes through the
 * countdown object, which calls OnCountDownEnd; otherwise the background hides at once. When the
 * background tween has played back to its start, OnFinish restores time, audio and the saved state
 * and allows the next pause.
 */
using UnityEngine;
using System.Collections;

public class RHInGameUI : MonoBehaviour {

	public GameObject noticePanel;
	public GameObject greyBackground;
	public RHGameManager gameMgr;
	public RHUI_PauseScreen pauseScreen;
	private TweenScale noticePanelTween;
	private TweenScale greyBackgroundTween;
	
	private GAME_STATE gameState;
	public GameObject count;
	bool puaseButtonClicked = false;
	private void Update()
	{
		// Repeats the audio pause every frame while paused, so audio stays silent after a focus
		// regain or an OnPause(false) call.
		if(RHSMainManager.Instance.gameState == GAME_STATE.PAUSE)
		{
			AudioListener.pause = true;
		}
	}

	// Use this for initialization
	void Start () {
		if(noticePanel)
			noticePanelTween = noticePanel.GetComponent<TweenScale>();
		if(greyBackground)
			greyBackgroundTween = greyBackground.GetComponent<TweenScale>();
		if(!gameMgr)
			gameMgr = GameObject.Find("GameManager").GetComponent<RHGameManager>();

		// Clears any freeze left over from a previous scene.
		Time.timeScale = 1;
		AudioListener.pause = false;
		greyBackgroundTween.onFinished += OnFinish;
	}
	
	public void OnPause()
	{
		OnPause(true);
	}

	public void OnPause(bool focus)
	{
		// puaseButtonClicked blocks a second pause, so a focus loss while paused does not
		// overwrite the saved state with PAUSE.
		if(!puaseButtonClicked)
		{
			gameState = RHSMainManager.Instance.gameState;
			RHSMainManager.Instance.gameState = GAME_STATE.PAUSE;
			DrawGreyBackground();
			pauseScreen.EnabledPauseScreen(true);
			Time.timeScale = 0;
			if(focus)
				AudioListener.pause = true;
			puaseButtonClicked = true;
		}
	}

	void OnApplicationFocus(bool focusStatus)
	{
		if(!focusStatus)
		{
			OnPause(false);
		}
		else if(RHSMainManager.Instance.gameState == GAME_STATE.PAUSE)
		{
			AudioListener.pause = true;
		}
	}

	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			OnPause(false);
		}
	}

	public void OnResume()
	{
		pauseScreen.EnabledPauseScreen(false);
		if(gameState == GAME_STATE.PLAYING)
		{
			count.SetActive(true);
		}
		else
		{
			HideGreyBackgound();
		}
	}

	public void OnCountDownEnd()
	{
		pauseScreen.EnabledPauseScreen(false);
		HideGreyBackgound();
	}

	public void OnFinish(UITweener tween = null)
	{
		// The tween also fires when it finishes playing forward. Only a factor of 0, reached by
		// the reverse play in HideGreyBackgound, ends the pause.
		if(tween == null || tween.tweenFactor == 0)
		{
			 noticePanel.SetActive(false);
			 greyBackground.SetActive(false);
			 Time.timeScale = 1;
			 RHSMainManager.Instance.gameState = gameState;
			 AudioListener.pause = false;
			 puaseButtonClicked = false;
		}
	}

	public void OnFinish2()
	{
		noticePanel.SetActive(false);
		greyBackground.SetActive(false);
		Time.timeScale = 1;
		RHSMainManager.Instance.gameState = gameState;
		AudioListener.pause = false;
	}

	public void OnEnd()
	{
		RHSMainManager.Instance.GoLobby();
	}
	
	public void OnRestart()
	{
		StartCoroutine(RestartAfter(.6f));
	}
	
	public void OnExitGame()
	{
		Application.Quit();
	}

	void DrawNoticeWindow()
	{
		noticePanel.SetActive(true);
		noticePanelTween.Play(true);
	}
	
	void HideNoticeWindow()
	{
		noticePanel.GetComponent<TweenScale>().Play(false);
		noticePanelTween.Play(false);
	}
	
	void DrawGreyBackground()
	{
		greyBackground.SetActive(true);
		greyBackgroundTween.Play(true);
	}
	
	void HideGreyBackgound()
	{
		greyBackgroundTween.Play(false);
	}

	IEnumerator RestartAfter(float delay)
	{
		// WaitForSeconds uses scaled time and would never finish at a time scale of 0, so time is
		// restored first.
		Time.timeScale = 1.0f;
		yield return new WaitForSeconds(delay);
		RHSMainManager.Instance.RestartStage();
	}
}
