/*
 * Loads every RH_ItemElement asset from the Resources folder "ItemElements" in Awake and logs the
 * first one's EffectType in Start, which needs at least one loaded asset.
 */
using UnityEngine;

using Melmemex.Item;

public class ItemTest : MonoBehaviour 
{
    RH_ItemElement[] itemList;

    void Awake()
    {
        itemList = Resources.LoadAll<RH_ItemElement>("ItemElements");
    }


	// Use this for initialization
	void Start ()
    {
        Debug.Log(itemList[0].EffectType.ToString());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
