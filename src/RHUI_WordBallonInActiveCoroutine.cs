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
		float dur = duration;
		
		yield return new WaitForSeconds(dur);
		
		InactiveWordBallon();
	}

	private void InactiveWordBallon()
	{
		gameObject.SetActive(false);
	}
}
