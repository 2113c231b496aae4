/*
 * Counts a UILabel up to targetScore one digit at a time, starting at the ones digit and moving
 * left. Every durtaionNumberChange seconds a rotating digit steps through 0–9 in front of the
 * digits already fixed. It locks when it matches the next target digit, provided changeNumberTime
 * has passed since the last lock. Init must run after targetScore is set and before Update, and
 * isComplete flags the end.
 */
using UnityEngine;
using System.Text;

public class RHUI_NumberAnimation : MonoBehaviour
{
    public int targetScore;
    public float durtaionNumberChange;
    public float durationTotalScore;

    private int currentScore;
    private int rotatingNumber;

    private float curTime;
    private float scoreTime;
    private float changeNumberTime;

    private char[] scoreArray;
    private int[] scoreIntArray;
    private int curScoreArrIndex;
    private string stringCurrentScore = string.Empty;

    private int commaCount;
    private bool isCommaAdded;

    private UILabel scoreLabel = null;

    [HideInInspector]
    public bool isComplete = false;

    private StringBuilder totalString;

    void Start()
    {
        scoreLabel = gameObject.GetComponent<UILabel>();
        if(scoreLabel == null)
        {
            return;
        }
    }

    public void Init()
    {
        string targetScorestring = targetScore.ToString();
        scoreArray = targetScorestring.ToCharArray();
        curScoreArrIndex = scoreArray.Length - 1;
        // Splits the total duration evenly across the digits, e.g. 3 seconds over 1234 gives 0.75
        // s per digit.
        changeNumberTime = durationTotalScore / scoreArray.Length;
        scoreIntArray = new int[scoreArray.Length];
        for(int i = 0; i < scoreIntArray.Length; ++i )
        {
            scoreIntArray[i] = int.Parse( scoreArray[i].ToString() );
        }
        totalString = new StringBuilder( 10 );
    }

    void Update()
    {
        if( scoreLabel == null )
        {
            return;
        }

        if( isComplete )
        {
            return;
        }

        curTime += Time.deltaTime;
        if(curTime >= durtaionNumberChange)
        {
            scoreTime += curTime;
            ++rotatingNumber;

            if(rotatingNumber >= 10)
            {
                rotatingNumber = 0;
            }

            if(totalString.Length != 0)
            {
                totalString.Remove( 0, totalString.Length );
            }

            bool notAppendRotatingNumber = false;
            // A digit locks only when the rotating value lands on it after enough time has passed,
            // so a lock can wait up to ten extra ticks.
            if(scoreTime >= changeNumberTime && scoreIntArray[curScoreArrIndex] == rotatingNumber )
            {
                --curScoreArrIndex;
                ++commaCount;
                scoreTime = 0.0f;
                notAppendRotatingNumber = true;
                isCommaAdded = false;

                totalString.Append( rotatingNumber );
                totalString.Append( stringCurrentScore );
                stringCurrentScore = totalString.ToString();
            }

            if( notAppendRotatingNumber == false && targetScore != 0 )
            {
                // Once three digits are fixed, a comma is prefixed before the next rotating digit,
                // e.g. 1234 shows as r,234 while the thousands digit spins and becomes 1,234 when
                // it locks.
                if( commaCount != 0  && commaCount % 3 == 0 && !isCommaAdded )
                {
                    stringCurrentScore = ',' + stringCurrentScore.ToString();
                    isCommaAdded = true;
                }
                totalString.Append( rotatingNumber );
                totalString.Append( stringCurrentScore );
            }
            else if(targetScore == 0)
            {
                // A zero target always displays 0. The hidden digit still rotates, and completion
                // waits until that 0 digit locks.
                totalString.Remove( 0, totalString.Length );
                totalString.Append( "0" );
            }
            scoreLabel.text = totalString.ToString();

            curTime = 0.0f;

            // Compares only once the shown text is at least as long as the target's digits,
            // stripping commas before comparing the fixed digits with targetScore.
            if(targetScore.ToString().Length <= totalString.Length)
            {
                string cleanString = stringCurrentScore.Replace( ",", string.Empty );
                if(targetScore.ToString().CompareTo( cleanString) == 0)
                {
                    // Update returns early from now on, before curScoreArrIndex, which is now -1,
                    // is used again.
                    isComplete = true;
                }
            }
        }
    }
}
