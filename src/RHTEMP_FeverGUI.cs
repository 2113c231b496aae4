/*
 * Debug buttons that broadcast OnFever and OnFeverEnd to this object and all its children.
 */
using UnityEngine;

public class RHTEMP_FeverGUI : MonoBehaviour {
	void OnGUI() {
		if (GUILayout.Button("Fever")) {
			BroadcastMessage("OnFever");
		}
		
		if (GUILayout.Button("FeverEnd")) {
			BroadcastMessage("OnFeverEnd");
		}
	}
}
