/*
 * Runs a 3-2-1 countdown each time the object is enabled. Each tween's finish shows the next
 * number and plays its sound. After 1, it tells RHInGameUI the countdown has ended and disables
 * itself, so the next enable starts over.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(RHUI_GUISound))]
public class RHIngameCount : MonoBehaviour
{
	public TweenScale count3;
	public TweenScale count2;
	public TweenScale count1;
	public AudioClip count3Audio;
	public AudioClip count2Audio;
	public AudioClip count1Audio;
	public RHInGameUI uiMgr;

	TweenScale[] count;

	static Dictionary<string,int> lm = new Dictionary<string, int>();

	// Use this for initialization
	void Awake ()
	{
		count = new TweenScale[]{count3,count2,count1};
		foreach(TweenScale c in count)
		{
			c.onFinished+=OnCountdown;
		}
	}

	void OnEnable()
	{
		DisableAll();
		// The sound is sent as an OnPlayAudio message to this object's components.
		gameObject.SendMessage("OnPlayAudio",count3Audio);
		count3.gameObject.SetActive(true);
	}

	public void OnCountdown(UITweener tweener)
	{
		// Numbers are matched by the tween's GameObject name, so those objects must be named 3, 2
		// and 1. Finishes at any other factor are ignored.
		if(tweener.tweenFactor == 1.0f)
		{
			switch(tweener.name)
			{
			case "3":
				gameObject.SendMessage("OnPlayAudio",count2Audio);
				count2.gameObject.SetActive(true);
				break;
			case "2":
				gameObject.SendMessage("OnPlayAudio",count1Audio);
				count1.gameObject.SetActive(true);
				break;
			case "1":
				uiMgr.OnCountDownEnd();
				gameObject.SetActive(false);
				break;
			}
		}
	}

	void DisableAll()
	{
		foreach(TweenScale c in count)
		{
			c.Reset();
			c.gameObject.SetActive(false);
			// Re-enables the tween so it plays again when its object is next activated.
			c.enabled = true;
		}
	}
}
