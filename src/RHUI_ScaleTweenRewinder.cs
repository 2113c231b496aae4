using UnityEngine;

/// <summary>
/// This component will help to rewind tweenScaler.
/// tweenScaler cannot rewind when tweener has delay
/// </summary>
[RequireComponent (typeof (TweenScale))]
public class RHUI_ScaleTweenRewinder : MonoBehaviour
{
	public TweenScale target;
	
	void Awake()
	{
		if(target == null)
			target = gameObject.GetComponent<TweenScale>();
	}
	
	void OnEnable()
	{
		target.Reset();
		target.Play(true);
	}
}
