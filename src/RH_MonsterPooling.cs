/*
 * Creates poolingCount copies of each configured monster at Awake and gives each copy a sequential
 * pattern number starting at its type's offset. The copy is then enabled and the source object
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RH_MonsterPooling : MonoBehaviour {
	
	[System.Serializable]
	public class MonsterResource
	{
		public MONSTER_TYPE			monsterType;
		public GameObject			monsterObject;
		public int					poolingCount = 4;
	}

	public List<MonsterResource> monsterResourceList = new List<MonsterResource>();

	void Awake()
	{
		foreach (MonsterResource each in monsterResourceList)
		{
			// For example, Monster_B with the default count of 4 gives pattern numbers 4, 5, 6 and
			// 7. A count above 4 runs into the next type's range.
			int monsterNum = GetStartNum (each.monsterType);
	    	for(int i =0 ; i < each.poolingCount ; i++)
        	{
				GameObject subInstance = (GameObject)Instantiate(each.monsterObject);
	            subInstance.GetComponent<RHUSequencerMonster>().monsterPatternNum = monsterNum ;
				subInstance.GetComponent<RHUSequencerMonster>().enabled = true;
				monsterNum++;
        	}
			Destroy(each.monsterObject);
		}
	}

	public enum MONSTER_TYPE
	{
		Monster_A,
		Monster_B,
		Monster_C,
		Monster_D,
	}

	int GetStartNum(MONSTER_TYPE monsterType)
	{
		switch (monsterType)
		{
		case MONSTER_TYPE.Monster_A:
			return 0 ;
		case MONSTER_TYPE.Monster_B:
			return 4 ;
		case MONSTER_TYPE.Monster_C:
			return 8 ;
		case MONSTER_TYPE.Monster_D:
			return 12 ;
		default :
			return 0;
		}
	}
	
}
