/*
 * Sets the local scale once in Awake, then removes itself.
 */
using UnityEngine;

public class RHUChangeSizeAwake : MonoBehaviour 
{
	public Vector3 targetSize;
	
	void Awake()
	{
		transform.localScale = targetSize;
		Destroy (this);
	}
}
