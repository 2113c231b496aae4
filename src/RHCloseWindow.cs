/*
 * Plays its scale tween forward on OnClose and in reverse on OnOpen.
 */
using UnityEngine;

public class RHCloseWindow : MonoBehaviour
{
	public GameObject obj;
	public TweenScale scale;
	
	public void OnClose( )
	{
		scale.Play(true);
	}

	public void OnClosed()
	{
	}
	
	public void OnOpen()
	{
		scale.Play(false);
	}
}
