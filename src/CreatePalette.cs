/*
 * Holds one integer, MixedColorCount, set in the inspector; it has no behavior of its own.
 */
using UnityEngine;

public class CreatePalette : MonoBehaviour {
	public int MixedColorCount;
}
