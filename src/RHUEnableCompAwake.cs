/*
 * In Awake, toggles a MeshRenderer target or activates a GameObject target, matched by exact type,
 * then removes itself in Start.
 */
using UnityEngine;

public class RHUEnableCompAwake : MonoBehaviour 
{
	public Object targetComp;
	public bool enable;
	
	void Awake()
	{
		System.Type compType = targetComp.GetType();
		
		if(compType == typeof(MeshRenderer))
			((MeshRenderer)targetComp).enabled = enable;
		if(compType == typeof(GameObject))
			((GameObject)targetComp).SetActive(enable);
	}
	
	void Start()
	{
		Destroy(this);
	}
}
