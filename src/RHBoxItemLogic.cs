/*
 * Applies the effect of a picked box item to RH_GameLogic. OnItemPicked maps each BOX_ITEM to a
 * coin, HP, fever or judge change, and BoxItemRandomPick draws items from a positive pool or a
 * negative pool. HP and fever changes are clamped and are skipped once HP is 0. Judge changes last
 * a set time before a coroutine restores the multiplier to 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Melmemex;

public class RHBoxItemLogic : MonoBehaviour
{
	public RH_GameLogic logicMgr;

	private int[] googleDate = {
		20140304,
		20140313
	};

	private List<BOX_ITEM> enabledPosItem = new List<BOX_ITEM>(new BOX_ITEM[]{
		BOX_ITEM.LIFE_INCREASE,
		BOX_ITEM.FEVER_INCREASE,
		BOX_ITEM.JUDGE_INCREASE
	});

	private List<BOX_ITEM> enabledNagItem = new List<BOX_ITEM>(new BOX_ITEM[]{
		BOX_ITEM.LIFE_DECREASE,
		BOX_ITEM.FEVER_DECREASE,
		BOX_ITEM.JUDGE_DECREASE
	});

	
	public void OnItemPicked(BOX_ITEM item)
	{
		switch (item)
		{
		case BOX_ITEM.LIFE_INCREASE:
			IncreaseCoin();
			break;
		case BOX_ITEM.LIFE_DECREASE:
			DecreaseHP();
			break;
		case BOX_ITEM.FEVER_INCREASE:
			IncreaseFever(ItemValues.FeverIncreaseValue);
			break;
		case BOX_ITEM.FEVER_DECREASE:
			DecreaseFever(ItemValues.FeverDecreaseValue);
			break;
		case BOX_ITEM.JUDGE_INCREASE:
			ChangeJudge(ItemValues.JudgeIncreaseValue, ItemValues.JudgeIncreaseTime);
			break;
		case BOX_ITEM.JUDGE_DECREASE:
			ChangeJudge(ItemValues.JudgeDecreaseValue, ItemValues.JudgeDecreaseTime);
			break;
		case BOX_ITEM.GOOGLE_ANNIVERSERY:
			IncreaseHP();
			IncreaseFever(15);
			ChangeJudge(1.5f, 5f);
			break;
		}
	}
	
	public void IncreaseCoin()
	{
		logicMgr.OnCoinBoxPicked();
	}
	public void IncreaseHP()
	{
		if ( logicMgr.HP > 0 )
		{
			// Adds 15% of max HP, then caps it: with max 100 and HP 90 the result 105 becomes 100.
			logicMgr.HP += logicMgr.GetMaxHP() *0.15f;
			if (logicMgr.HP > logicMgr.GetMaxHP() )
				logicMgr.HP = logicMgr.GetMaxHP();
		}
	}

	public void DecreaseHP()
	{
		if ( logicMgr.HP >0 )
		{
			logicMgr.HP -= 5;
			if(logicMgr.HP < 0)
				logicMgr.HP = 0;
		}
	}

	void IncreaseFever(int targetVal)
	{
		if (logicMgr.HP > 0)
		{
			logicMgr.fever += targetVal;
			if (logicMgr.fever > logicMgr.GetMaxFever())
				logicMgr.fever = logicMgr.GetMaxFever();
		}
	}
	
	void DecreaseFever(int targetVal)
	{
		if (logicMgr.HP > 0)
		{
			logicMgr.fever -= targetVal;
			if (logicMgr.fever < 0)
				logicMgr.fever = 0;
		}
	}

	void ChangeJudge(float value, float delay)
	{
		logicMgr.judgeItem = value;
		logicMgr.UpdateJudgeTiming();
		// Starting and stopping the coroutine by name lets a new judge item cancel the pending
		// reset, so only the latest item's duration ends the effect.
		StopCoroutine("ResetJudge");
		StartCoroutine("ResetJudge", delay);
		
	}
	
	IEnumerator ResetJudge(float delay)
	{
		yield return new WaitForSeconds(delay);
		logicMgr.judgeItem = 1.0f;
		logicMgr.UpdateJudgeTiming();
	}

	
	public BOX_ITEM BoxItemRandomPick(bool isPositive)
	{
		if (isPositive)
			return enabledPosItem[Random.Range(0, enabledPosItem.Count)];
		else
			return enabledNagItem[Random.Range(0, enabledNagItem.Count)];
	}
	private bool IsGoogleTime()
	{
		// Today is formatted as a yyyyMMdd integer so the inclusive range check against the
		// two-element date array is a plain integer comparison.
		int nowTime = int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));
		if(googleDate[0] <= nowTime && googleDate[1] >= nowTime) {
			return true;
		}
		return false;
	}

	void Awake() {
		if(IsGoogleTime()) {
			enabledPosItem.Add(BOX_ITEM.GOOGLE_ANNIVERSERY);
		}
	}
}
