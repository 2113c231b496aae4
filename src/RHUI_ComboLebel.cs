/*
 * Shows a combo label while logicMgr.combo is above 1. The incoming clip plays once when a combo
 * starts and the out clip once when it ends. The label text and its own animation refresh whenever
 * the count changes.
 */
using UnityEngine;

public class RHUI_ComboLebel : MonoBehaviour {

	public AnimationClip incommingAni;
	public AnimationClip outAni;
	
	public RH_GameLogic logicMgr;
	public UILabel comboLabel;
	
	int lastCombo;
	bool isShowing;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(logicMgr)
		{
			int curCombo = logicMgr.combo;
			if(curCombo > 1)
			{
				if(!isShowing)
				{
					animation.Play( incommingAni.name );
					isShowing = true;
				}
			}
			else
			{
				if(isShowing)
				{
					animation.Play( outAni.name );
					isShowing = false;
				}
			}
			
			
		    // Example: going from 1 to 2 plays incoming and shows 2, from 2 to 3 only replays the
		    // label animation, and from 3 to 0 plays the out clip.
		    if(curCombo != lastCombo && curCombo > 1 )
			{
				comboLabel.animation.Play();
				lastCombo = curCombo;
				comboLabel.text = curCombo.ToString();
			}
		    lastCombo = curCombo;
		}
	}
}
