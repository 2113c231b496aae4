/*
 * Test script that stores two delegates in a list and, two seconds apart, first hides and then
 * shows obj's renderer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RHLamdaTest : MonoBehaviour {
	public GameObject			obj;

	public delegate void LamdaTest(GameObject gameObj);

	LamdaTest	test2		= delegate(GameObject gameObj)
	{
		gameObj.renderer.enabled			= true;
	};
	
	LamdaTest	test1		= delegate(GameObject gameObj)
	{
		gameObj.renderer.enabled			= false;
	};

	// Use this for initialization
	IEnumerator Start () {
		
		List<LamdaTest>				lamdaList 	= new List<LamdaTest>();
		// The list order, not the field order, decides the sequence: test1 disables the renderer
		// and runs first, then test2 enables it.
		lamdaList.Add(test1);
		lamdaList.Add(test2);

		yield return new WaitForSeconds(2.0f);
		
		lamdaList[0].Invoke(obj);
		
		yield return new WaitForSeconds(2.0f);
		
		lamdaList[1].Invoke(obj);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
