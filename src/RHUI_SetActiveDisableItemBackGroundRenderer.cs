/*
 * Each time the object is enabled, turns its MeshRenderer on only when the scene state is
 * TrackPlay and off in every other state. Logs when no MeshRenderer is attached.
 */
using UnityEngine;
using Melmemex;

public class RHUI_SetActiveDisableItemBackGroundRenderer : MonoBehaviour {
	
	MeshRenderer meshRenderer;
	
	void OnEnable ()
	{
		meshRenderer = gameObject.GetComponent<MeshRenderer>();
		
		if(meshRenderer != null) {
			SetActiveDisableItemBGRenderer();
		}
		else {
			Debug.Log("ERROR!!! MeshRenderer is NULL");
		}
	}
	
	void SetActiveDisableItemBGRenderer()
	{
		if(RHUI_UIManager.CurrentSceneState != UI_SCENE_STATE.TrackPlay)
		{
			meshRenderer.enabled = false;
		}
		else if (RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay)
		{
			meshRenderer.enabled = true;
		}
	}
}
