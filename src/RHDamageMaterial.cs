/*
 * Tints every renderer under targetObject with targetColor for dueTime seconds, then sets each one
 * to transparent black.
 */
using UnityEngine;
using System.Collections;

public class RHDamageMaterial : MonoBehaviour {
	public GameObject	targetObject;
	public Color			targetColor = new Color(0f,0f,0f,0f);
	public float			dueTime = 0.15f;
	
	public void ChangeColor() {
		StartCoroutine("ChageColorRoutine");
	}
	
	IEnumerator ChageColorRoutine() {
		// The renderers are gathered once, before the wait, so the same set is tinted and then
		// reset.
		Renderer[]  targetMats = targetObject.GetComponentsInChildren<Renderer>();
		
		foreach(Renderer targetMat in targetMats)
			targetMat.material.color = targetColor;
		
		yield return new WaitForSeconds(dueTime);
		
		foreach(Renderer targetMat in targetMats)
			targetMat.material.color = new Color(0f,0f,0f,0f);
	}
}
