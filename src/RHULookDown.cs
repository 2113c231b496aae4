/*
 * Each frame copies the parent's local rotation with its quaternion z negated.
 */
using UnityEngine;

public class RHULookDown : MonoBehaviour 
{
	void Update()
	{
		Quaternion localRotation = transform.parent.transform.localRotation;
		localRotation.z = localRotation.z * -1;
		transform.localRotation = localRotation;
	}
}
