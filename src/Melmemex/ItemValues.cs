/*
 * Exposes fixed tuning numbers for the judge and fever item effects through read-only static
 * properties. The backing fields have no setters and nothing here writes to them, so they keep
 * their initial values.
 */
using UnityEngine;


namespace Melmemex
{
public class ItemValues
{
    /// <summary>
    /// The judge pair and decrease pair each hold a value and a time. The fever values are whole
    /// numbers.
    /// </summary>
    static float _judgeIncreaseValue = 1.5f;
    static float _judgeIncreaseTime = 5.0f;
    static float _judgeDecreaseValue = 0.8f;
    static float _judgeDecreaseTime = 3.0f;

    static int _feverIncreaseValue = 15;
    static int _feverDecreaseValue = 10;


    public static float JudgeIncreaseValue
    {
        get
        {
            return _judgeIncreaseValue;
        }
    }

    public static float JudgeIncreaseTime
    {
        get
        {
            return _judgeIncreaseTime;
        }
    }

    public static float JudgeDecreaseValue
    {
        get
        {
            return _judgeDecreaseValue;
        }
    }

    public static float JudgeDecreaseTime
    {
        get
        {
            return _judgeDecreaseTime;
        }
    }

    public static int FeverIncreaseValue
    {
        get
        {
            return _feverIncreaseValue;
        }
    }

    public static int FeverDecreaseValue
    {
        get
        {
            return _feverDecreaseValue;
        }
    }
}
}
