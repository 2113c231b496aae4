/*
 * Removes its own GameObject at the end of the frame whenever DoDestroy is called.
 */
using UnityEngine;

public class DestroyObj : MonoBehaviour {

	public void DoDestroy()
	{
		Object.Destroy(gameObject);
	}
}
