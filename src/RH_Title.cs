/*
 * OnStartBtn hides the intro, plays the outro, waits 1.2 s and loads Lobby_Renewal; Start only
 * yields one frame.
 */
using UnityEngine;
using System.Collections;

public class RH_TITLE : MonoBehaviour {

	public GameObject loginButton;
	public GameObject introObj;
	public GameObject outroObj;
	public TweenScale Btn;
	public GameObject titleseq;

	IEnumerator Start () 
	{
		yield return null;
	}

	IEnumerator OnStartBtn()
	{
		introObj.SetActive(false);
		outroObj.SetActive(true);
		outroObj.animation.Play();
		yield return new WaitForSeconds(1.2f);
		Application.LoadLevel("Lobby_Renewal");
	}
}
