/*
 * Scales a panel from zero to full size when it is enabled, and back down before hiding it; GoNext
 * and OnResume hand control to nextActiveObject.
 */
using UnityEngine;

public class RHUI_TweenScale : MonoBehaviour 
{
	public TweenScale targetTweenScale;
	public GameObject nextActiveObject;
	// Use this for initialization
	void Start () 
	{
		targetTweenScale.to = new Vector3(1, 1, 1);
		targetTweenScale.from = new Vector3(0, 0, 0);
	}
	
	public void OnEnable()
	{
		targetTweenScale.Play(true);
	}
	
	public void CloseTween()
	{
		// Close removes this handler again, so it fires only for this closing run, not after the
		// next opening.
		targetTweenScale.onFinished += Close;
		targetTweenScale.Play(false);
	}
	
	public void Close(UITweener tween)
	{
		targetTweenScale.onFinished -= Close;
		gameObject.SetActive(false);
	}
	
	public void GoNext()
	{
		nextActiveObject.SetActive(true);
		gameObject.SetActive(false);
	}
	
	public void OnResume()
	{
		nextActiveObject.SendMessage("OnFinish2", null);
		gameObject.SetActive(false);
	}
	
}
