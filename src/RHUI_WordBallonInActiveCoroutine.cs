/*
 * Hides its GameObject duration seconds after each enable. Disabling it earlier stops the pending
 * coroutine, and the next enable starts a new wait.
 */
using UnityEngine;
using System.Collections;

public class RHUI_WordBallonInActiveCoroutine : MonoBehaviour
{
	private float duration = 2f;
	
	private void OnEnable()
	{
		StartCoroutine("DelayInActiveWordBallon");
	} 
	
	private IEnumerator DelayInActiveWordBallon()
	{
		yield return new WaitForSeconds(duration);
		
		InactiveWordBallon();
	}

	private void InactiveWordBallon()
	{
		gameObject.SetActive(false);
	}
}
