/*
 * Holds a godMode flag, false by default, shared through a static field.
 */
using UnityEngine;

namespace Melmemex.DevTools
{
	public class RH_Dev_StaticValues : MonoBehaviour
	{
		public static bool godMode = false;
	}
}
