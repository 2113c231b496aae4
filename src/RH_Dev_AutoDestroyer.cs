/*
 * Destroys its GameObject immediately when the application quits.
 */
using UnityEngine;

public class RH_Dev_AutoDestroyer : MonoBehaviour
{
	void OnApplicationQuit()
	{
		DestroyImmediate(gameObject);
	}
}
