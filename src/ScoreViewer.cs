/*
 * Animates the score label, counting up toward the latest score from the first RH_GameLogic found.
 * Each event only updates the target, and one coroutine, guarded by processing, advances the shown
 * value every frame until it matches.
 */
using UnityEngine;
using System.Collections;
public class ScoreViewer : MonoBehaviour {
	public int drawUpdateLate;
    private float score = 0f;
    private float currentDrawScore = 0f;
    
	public RH_GameLogic LogicMgr;
	public UILabel scoreLabe;
	private bool processing = false;
	
	// Use this for initialization
	void Start () {
		RH_GameLogic logicMgr = FindObjectOfType<RH_GameLogic>();
		logicMgr.ScoreChangeEvent += logicMgr_ScoreChangeEvent;
		
		if( !scoreLabe )
		{
			scoreLabe = this.gameObject.GetComponent<UILabel>();
		}
		// drawUpdateLate is points per second; left at 0, it defaults to 100.
		if( drawUpdateLate == 0 ) 
		{			drawUpdateLate = 100;		}
		scoreLabe.text = "0";
	}

    void logicMgr_ScoreChangeEvent(int score)
    {
        if (score == currentDrawScore) { return; }
        this.score = score;
        if (!processing)
        {
            StartCoroutine(ProcessAnim());
        }
    }


    IEnumerator ProcessAnim()
    {
        processing = true;
        while(currentDrawScore != score)
        {
            // At 100 per second, going from 0 to 250 takes 2.5 s; a lower target snaps down on the
            // first frame.
            currentDrawScore += drawUpdateLate * Time.deltaTime;
            if(currentDrawScore >= score)
            {
                currentDrawScore = score;
            }
            scoreLabe.text = string.Format("{0:d}", (int)currentDrawScore);
            yield return null;
        }
        
        processing = false;

    }
}
