using UnityEngine;
using System.Collections.Generic;

public class RHUI_GameObjectRefreshManager : MonoBehaviour {
	
	public List<GameObject> refreshObjList;
	
	public void SetRefreshGameObject() {
		foreach(GameObject temp in refreshObjList) {
			temp.SetActive(false);
		}
		foreach(GameObject temp in refreshObjList) {
			temp.SetActive(true);
		}
	}
}
