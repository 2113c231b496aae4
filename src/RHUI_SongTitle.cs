/*
 * On each SceneStarted event from the Cani component on AniManager, shows the title of the song at
 * the current scene count and plays this object's animation.
 */
using UnityEngine;

public class RHUI_SongTitle : MonoBehaviour {
	
	public UILabel uiSongLabel;
	public RHSMainManager mainMgr;
	
	private bool isPlayedOnce = false;
	private int lastSceneNum = -1;
	// Use this for initialization
	void Start () {
	
		Cani CaniRef = GameObject.Find("AniManager").GetComponent<Cani>();
        CaniRef.SceneStateDelegate += OnSequence;
		
		mainMgr = RHSMainManager.Instance;
	}
	
    void OnSequence(SEQUENCE sequence)
	{
		if ( sequence == SEQUENCE.SceneStarted)  
		{
			int sceneCount = mainMgr.sceneInfo.sceneCount;
			uiSongLabel.text = mainMgr.selectedStageInfo.songInfo[sceneCount].title;
			animation.Play();
		}
	}
	
}
