/*
 * Static helpers that read and set a GameObject's own active flag. Toggling flips activeSelf,
 * regardless of whether a parent is inactive.
 */
using UnityEngine;

public  class USGameObjectUtils {

	public USGameObjectUtils() {
	}

	public static void ToggleObjectActive(GameObject GO){
		GO.SetActive(!IsObjectActive(GO));
	}

	public static void SetObjectActive(GameObject GO, bool active){
		GO.SetActive(active);
	}

	public  static bool IsObjectActive(GameObject GO){
		return GO.activeSelf;
	}

}
