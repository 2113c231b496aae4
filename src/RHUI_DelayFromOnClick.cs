/*
 * Turns the first click into a delayed call: it disables the collider, shows touchProtect, then
 * after delay seconds sends the named message to target.
 */
using UnityEngine;
using System.Collections;

public class RHUI_DelayFromOnClick : MonoBehaviour
{
	public float delay;
	public GameObject target;
	public string function;
	public bool isPushed=false;
	public GameObject touchProtect;
	public BoxCollider boxCollider;

	void OnClick()
	{
		// isPushed is never cleared in this class, so every later click returns here.
		if(isPushed)return;
		if(boxCollider!=null)boxCollider.enabled=false;
		isPushed = true;
		touchProtect.SetActive(true);
		StartCoroutine ("DelayFromOnClick");
	}

	IEnumerator DelayFromOnClick()
	{
		yield return new WaitForSeconds (delay);
		target.SendMessage (function);
	}

}
