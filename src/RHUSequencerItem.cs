/*
 * Runs an item box's appear, leave and pick animations. An item event shows a positive item for
 * pattern 0 and a negative item otherwise, then starts a timer of showItemBeatTime beats. If
 * nothing is picked before the timer ends, the leave clip plays and the item is no longer
 * pickable. A pick event plays the clip for that item type. The public OnItemPickFinished clears
 * the flags and broadcasts signal, with the picked item, to loginMgr. A BPM change resets all the
 * flags.
 */
using UnityEngine;
using System.Collections;

public class RHUSequencerItem : RHUSequencerObject {
	public RH_GameLogic				loginMgr;
	
	/// <summary>
	/// Index 0 is the appear clip and index 1 is the leave clip; the same holds for
	/// nagativeItemAni.
	/// </summary>
	public USSequencer[]			positiveItemAni 	= new USSequencer[2];
	public USSequencer[]			nagativeItemAni 	= new USSequencer[2];
	/// <summary>
	/// Indexed by the BOX_ITEM value of the picked item.
	/// </summary>
	public USSequencer[]			itemPickAni 		= new USSequencer[8];
	public int						showItemBeatTime = 2;
	
	public string					signal;
	
	bool							isPicked;
	bool							isNowOutGoing;
	bool							isPositiveItem;
	
	bool							isPickable;
	
	BOX_ITEM						currentPickedItem;
	
	void Start() {
		base.Start();
		RegisterDelegate();
	}
	
	void RegisterDelegate() {
		aniMgr.ItemDelegate += new Cani.PlayMotion(OnItemEvenet);
		aniMgr.ItemPickDelegate += new Cani.ItemEvenet(OnItemPicked);
		aniMgr.BPMChangeDelegate += new Cani.BPMChangeEvent(OnBpmChanged);
		
		RegSeqDelegate(positiveItemAni);
		RegSeqDelegate(nagativeItemAni);
		RegSeqDelegate(itemPickAni);
	}
	
	void OnBpmChanged(float targetBPM){
		isPicked = false;
		isNowOutGoing = false;
		
		isPickable = false;
	}
	
	void OnItemEvenet(int pattern){
		// New item events are ignored while an item is showing or being picked.
		if(!isPickable&&!isPicked) {
			isPicked = false;
			isNowOutGoing = false;
						
			if(pattern == 0) {
				isPositiveItem = true;
			}
			else {
				isPositiveItem = false;
			}
			
			if(isPositiveItem) {
				PlayNewAnimation(positiveItemAni[0]);
			}
			else {
				PlayNewAnimation(nagativeItemAni[0]);
			}
			
			isPickable = true;
			
			// Stopping by name before restarting resets any running timer, so only the newest
			// item's countdown runs.
			StopCoroutine("OutgoingItem");
			StartCoroutine("OutgoingItem");
		}
	}
	
	void OnItemPicked(BOX_ITEM itemType) {
		isPicked = true;
		PlayNewAnimation(itemPickAni[(int)itemType]);
		currentPickedItem = itemType;
	}	
	
	public void OnItemPickFinished() {
		isPickable = false;
		isPicked = false;
		// BroadcastMessage calls the method named by signal on loginMgr's object and its children,
		// passing the picked item.
		loginMgr.BroadcastMessage(signal, currentPickedItem);
	}
	
	void PickRandomItem() {
	}
	
	IEnumerator OutgoingItem() {
		// For example, at 120 BPM and 2 beats, the item stays for 60/120 × 2 = 1 second; BPM here
		// is whatever the base class last stored.
		float remainingTime = (60f / BPM) * showItemBeatTime;
		
		yield return new WaitForSeconds(remainingTime);
		
		// A picked item skips the leave clip; isPicked is cleared either way.
		if(!isPicked) {
			isNowOutGoing = true;
			
			if(isPositiveItem && positiveItemAni[1]) {
				PlayNewAnimation(positiveItemAni[1]);
			}
			else if(!isPositiveItem && nagativeItemAni[1]) {
				PlayNewAnimation(nagativeItemAni[1]);
			}
			
			isPickable = false;
		}
		
		isPicked = false;
	}
}
