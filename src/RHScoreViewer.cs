/*
 * Counts the score label up toward LogicMgr.score instead of jumping straight to it.
 */
using UnityEngine;

public class RHScoreViewer : MonoBehaviour {

	public RH_GameLogic LogicMgr;
	public UILabel scoreLabe;
	
	public float additionalRate = 0.0f;

    /// <summary>
    /// Start replaces zero with 100; the value is both the largest gap shown as a count-up and half
    /// the count rate per second.
    /// </summary>
    public int drawUpdateLate = 0;
    private float currentDrawScore = 0;
    private int currentScore;

	public float maxCountTime = 1.0f;
	
	// Use this for initialization
	void Start () {
		if(!LogicMgr)
			LogicMgr = GameObject.Find("GameManager").GetComponent<RH_GameLogic>();

        if (drawUpdateLate == 0)
            drawUpdateLate = 100;

        scoreLabe.text = "0";
	}
	
	// Update is called once per frame
	void Update () {
        currentScore = LogicMgr.score;

        if (currentScore != currentDrawScore)
        {
            if ((currentScore - currentDrawScore) > drawUpdateLate)
            {
                // Example: with score 1000, 0 shown and drawUpdateLate 100, the shown value jumps
                // to 900 and then climbs 200 per second, reaching 1000 in about half a second; a
                // lower score shows at once because the clamp below catches it.
                currentDrawScore = currentScore - drawUpdateLate;
            }
            currentDrawScore += drawUpdateLate * (Time.deltaTime * 2.0f);

            if (currentDrawScore >= currentScore)
            {
                currentDrawScore = currentScore;
            }

            scoreLabe.text = ((int)currentDrawScore).ToString();
        }
    }
}
