/*
 * In Awake, moves this object under the first object found with targetObjectTag, unless the tag is
 * empty.
 */
using UnityEngine;

public class RHU_StickToGameObject : MonoBehaviour {
	public string		targetObjectTag;
	
	// Use this for initialization
	void Awake () {
		if(targetObjectTag != string.Empty)
		{
			 transform.parent					= GameObject.FindGameObjectWithTag(targetObjectTag).transform;
		}
	}
}
