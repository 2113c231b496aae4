/*
 * Deletes its GameObject at Awake, so the object exists only while editing and never in play.
 */
using UnityEngine;

namespace Melmemex.DevTools
{
	[AddComponentMenu("Melmemex/DevTools/Editor Only")]
	public class RH_Dev_EditorOnly : MonoBehaviour 
	{
		void Awake()
		{
			DestroyImmediate(gameObject);
		}
	}
}
