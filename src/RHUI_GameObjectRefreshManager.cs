/*
 * Switches every listed object off, then all back on, so their components go through a fresh
 * disable and enable cycle.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_GameObjectRefreshManager : MonoBehaviour {
	
	public List<GameObject> refreshObjList;
	
	public void SetRefreshGameObject() {
		foreach(GameObject refreshObj in refreshObjList) {
			refreshObj.SetActive(false);
		}
		foreach(GameObject refreshObj in refreshObjList) {
			refreshObj.SetActive(true);
		}
	}
}
