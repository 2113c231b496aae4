/*
 * Each Go method records the chosen destination and starts the outro clip. Update waits for the
 * clip to stop, sets the intro clip back as default and then performs the move. It does this by
 * messaging the UI manager, or for GoBack by loading the title scene. Because process is
 * overwritten, only the last choice made before the clip ends is acted on.
 */
using UnityEngine;

public class RHUI_ModeSelectManager : MonoBehaviour 
{
	private enum Process
	{
		GoStoryMode = 0,
		GoCreditMode,
		GoTrackPlayMode,
		GoRandomPlayMode,
		GoBack		
	}
	
	public Animation	outroAnimaion;
	public GameObject	uiManager;
	
	private bool		isAnimationPlay;
	private Process		process;
	
	void OnEnable()
	{
		// Clearing the flag on enable drops any move still pending from before the object was
		// disabled.
		isAnimationPlay = false;
	}
			
	void Update()
	{
		// The flag keeps this from firing before any choice is made; it is cleared first so the
		// move runs only once.
		if(isAnimationPlay && outroAnimaion.isPlaying == false)
		{
			isAnimationPlay = false;
			AnimationClip clip = outroAnimaion.GetClip("ui_modeselect_intro_Ani");
			outroAnimaion.clip = clip;
			outroAnimaion.Stop();
			GoMode(process);
		}
	}
	
	public void GoStroyMode()
	{
		process = Process.GoStoryMode;
		PlayAnimation();
	}
	
	public void GoCreditScene()
	{
		process = Process.GoCreditMode;
		PlayAnimation();
	}
	
	public void GoTrackPlayMode()
	{
		process = Process.GoTrackPlayMode;
		PlayAnimation();
	}
	
	public void GoRandomPlayMode()
	{
		process = Process.GoRandomPlayMode;
		PlayAnimation();
	}	
	
	public void GoBack()
	{
		process = Process.GoBack;
		PlayAnimation();
	}
	
	void GoMode(Process process)
	{
		switch(process)
		{
			case Process.GoStoryMode:
			{
				//[Translate mode]
				uiManager.SendMessage("GoStroyMode");
			}
			break;
			case Process.GoTrackPlayMode:
			{
				//[Translate mode]
				uiManager.SendMessage("GoTrackPlayMode");
				
			}
			break;
			case Process.GoRandomPlayMode:
			{
				//[Translate mode]
				uiManager.SendMessage("GoRandomPlayMode");
			}
			break;			
			case Process.GoCreditMode:
			{
				//[Translate mode]
				uiManager.SendMessage("GoCreditScene");	
			}
			break;
			case Process.GoBack:
			{
				Application.LoadLevel("Title_MelmeMexStation");
			}
			break;
		}
	}
	
	void PlayAnimation()
	{
		AnimationClip clip = outroAnimaion.GetClip("ui_modeselect_outro_Ani");
		outroAnimaion.clip = clip;
		outroAnimaion.Play();
		isAnimationPlay = true;
	}
}
