/*
 * Holds one play's score, experience, coin and per-judgement hit counts; Init zeroes them, and
 * IncreaseHitCount bumps the matching counter and leaves miss untouched.
 */
using UnityEngine;

public class RHGameStates
{
	public int score;
	public int exp;
	public int coin;

	public int perfect;
	public int great;
	public int good;
	public int bad;
	public int miss;
	public int maxCombo;

	public RHGameStates()
	{
		Init();
	}

	public void Init()
	{
		score = 0;
		exp = 0;
		coin = 0;
		perfect = 0;
		great = 0;
		good = 0;
		bad = 0;
		miss = 0;
		maxCombo = 0;

	}

	public void IncreaseHitCount(JUDGE_TYPE judge)
	{
		switch(judge)
		{
		case JUDGE_TYPE.PERFECT:
			perfect++;
			break;
		case JUDGE_TYPE.GREAT:
			great++;
			break;
		case JUDGE_TYPE.GOOD:
			good++;
			break;
		case JUDGE_TYPE.BAD:
			bad++;
			break;
		}
	}
}
