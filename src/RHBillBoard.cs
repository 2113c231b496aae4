/*
 * Turns the object every frame, after updates, to face the main camera's position.
 */
using UnityEngine;

public class RHBillBoard : MonoBehaviour {

	// Update is called once per frame
	void	LateUpdate () {
		transform.LookAt(Camera.main.transform.position);
	}
}
