/*
 * Caches the sibling refresh manager on enable and, when asked, toggles its objects off and on so
 * their enable handlers run again.
 */
using UnityEngine;

public class RHUI_ChannelBGMManager : MonoBehaviour {
	
	private RHUI_GameObjectRefreshManager bgmMgr;
	
	void OnEnable()
	{
		bgmMgr = gameObject.GetComponent<RHUI_GameObjectRefreshManager>();
		if(bgmMgr == null) {
			Debug.Log ("ERROR!!! BGM MGR Is NULL!!!");
		}
	}
	
	public void SetRefreshBGM()
	{
		bgmMgr.SetRefreshGameObject();
	}
}
