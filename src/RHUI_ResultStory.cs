/*
 * Drives the story result screen. Awake fills each RHUI_NumberAnimation's targetScore from the
 * main manager's play result and then calls Init on all eight, an order Init depends on. Start
 * launches a coroutine that waits for every count to complete and then for each star mark's legacy
 * animation to stop. Only then does it enable the close button collider, if one is assigned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RHUI_ResultStory : MonoBehaviour
{
    public RHUI_NumberAnimation scoreAnim;
    public RHUI_NumberAnimation maxComboAnim;
    public RHUI_NumberAnimation coinAnim;
    public RHUI_NumberAnimation perfectAnim;
    public RHUI_NumberAnimation greatAnim;
    public RHUI_NumberAnimation goodAnim;
    public RHUI_NumberAnimation badAnim;
    public RHUI_NumberAnimation missAnim;

    public List<GameObject> starMark;

    public BoxCollider closeBtnCollider;

    private void Awake()
    {
        PlayResult playResult = RHSMainManager.Instance.GetPlayResult();

        SetNumberData(ref scoreAnim, ref playResult.score);
        SetNumberData(ref maxComboAnim, ref playResult.maxCombo);
        SetNumberData(ref coinAnim, ref playResult.coin);
        SetNumberData(ref perfectAnim, ref playResult.perpect);
        SetNumberData(ref greatAnim, ref playResult.great);
        SetNumberData(ref goodAnim, ref playResult.good);
        SetNumberData(ref badAnim, ref playResult.bad);
        SetNumberData(ref missAnim, ref playResult.miss);

        scoreAnim.Init();
        maxComboAnim.Init();
        coinAnim.Init();
        perfectAnim.Init();
        greatAnim.Init();
        goodAnim.Init();
        badAnim.Init();
        missAnim.Init();
    }

    void Start()
    {
        StartCoroutine("AnimationFinishCheck");
    }

    IEnumerator AnimationFinishCheck()
    {
        // Polls one animation per frame until it is done, then moves to the next; because all
        // counts run on their own, the total wait equals the slowest one.
        while( maxComboAnim.isComplete == false )
        {
            yield return null;
        }
        while( perfectAnim.isComplete == false )
        {
            yield return null;
        }
        while( greatAnim.isComplete == false )
        {
            yield return null;
        }
        while( goodAnim.isComplete == false )
        {
            yield return null;
        }
        while( badAnim.isComplete == false )
        {
            yield return null;
        }
        while( scoreAnim.isComplete == false )
        {
            yield return null;
        }
        while( missAnim.isComplete == false )
        {
            yield return null;
        }
        while( coinAnim.isComplete == false )
        {
            yield return null;
        }
        foreach(GameObject obj in starMark)
        {
            // Star marks are waited on one after another, so a star whose animation has already
            // ended passes immediately.
            while( obj.animation.isPlaying )
            {
                yield return null;
            }
        }

        // A missing collider is tolerated and the coroutine just ends.
        if(closeBtnCollider != null)
        {
            closeBtnCollider.enabled = true;
        }
    }

    /// <summary>
    /// Fills targetScore only while it is 0, so a nonzero value set on the component beforehand
    /// wins over the play result.
    /// </summary>
    void SetNumberData(ref RHUI_NumberAnimation targetData, ref int numberData)
    {
        if(targetData.targetScore == 0)
        {
            targetData.targetScore = numberData;
        }
    }
}
