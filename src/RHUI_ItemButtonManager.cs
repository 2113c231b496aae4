/*
 * Runs the item shop's item buttons. Clicks arrive through SendMessage("SetHighlight") with an
 * ITEM_EFFECT_TYPE: the first click on an item moves the highlight to it, and a second click on
 * the same item toggles whether it is equipped through the inventory helper. Each list here is
 * indexed by the enum's integer value, so it needs an entry for every item type, in enum order.
 * Each button's clip is swapped to match what its next click will do, and Update redraws the check
 * marks every frame from the inventory dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using Melmemex;
using Melmemex.Item;
using Melmemex.Maincore;
using Melmemex.Maincore.Helpers;

public class RHUI_ItemButtonManager : MonoBehaviour {
	
	public AudioClip highlightOnClip;
	public AudioClip itemCheckClip;
	public AudioClip itemUnCheckClip;
	public List<RHUI_ButtonSound> buttonSound; 
	public List<UISprite> highlightList;
	public List<UISprite> checkMarkList;
	public List<UISprite> checkMarkEnableList;
	/// <summary>
	/// Default means no item has been highlighted yet, and SetHighlightLine then has no previous
	/// sprite to restore.
	/// </summary>
	ITEM_EFFECT_TYPE prevHighlightItem = ITEM_EFFECT_TYPE.Default;
	
	private RHSMainManager mainMgr = null;
	private RH_Inventory _inventoryHelper = null;
	
	/// <summary>
	/// ChangeCheckBoxAudioClip maps NoneSelect to highlightOnClip, Highlight to itemCheckClip and
	/// CheckOn to itemUnCheckClip.
	/// </summary>
	private enum ItemShopButtonState {
		NoneSelect = 0,
		Highlight,
		CheckOn
	}
	/// <summary>
	/// Fetches the singleton once and caches it. Update's foreach header goes through this getter
	/// before the loop body reads the mainMgr field directly.
	/// </summary>
	private RHSMainManager MainMgr {
		
		get {
			if(mainMgr == null) {
				mainMgr = RHSMainManager.Instance;
			}
			return mainMgr;
		}
	}
	
	private RH_Inventory InventoryHelper
	{
		get	{
			if(_inventoryHelper == null)
			{
				_inventoryHelper = RH_S_MaincoreHelper.Instance.GetHelperComponent<RH_Inventory>();
			}
			return _inventoryHelper;
		}
	}
	
	void OnEnable()
	{
		// Outside track play, opening the panel highlights PerfectLife as the starting item.
		if(RHUI_UIManager.CurrentSceneState != UI_SCENE_STATE.TrackPlay) {
			SetHighlightLine(ITEM_EFFECT_TYPE.PerfectLife);
		}
	}
	
	void SetHighlight(object value)
	{
		// The value arrives boxed because RHUI_ItemCheckButtonMessage delivers it through
		// SendMessage.
		ITEM_EFFECT_TYPE curItemType = (ITEM_EFFECT_TYPE)value;
		
		if(prevHighlightItem != curItemType) 
		{
			// The item losing the highlight gets highlightOnClip again, so its next click sounds
			// like a highlight.
			ChangeCheckBoxAudioClip(ItemShopButtonState.NoneSelect, prevHighlightItem);
			SetHighlightLine(curItemType);
		}
		else {
			SetItemCheckMark(curItemType);
		}
	}
	
	void ChangeCheckBoxAudioClip(ItemShopButtonState state, ITEM_EFFECT_TYPE curType) {
		
		AudioClip checkBoxClip;
		
		switch(state) {
			case ItemShopButtonState.NoneSelect:
				checkBoxClip = highlightOnClip;
				break;
			case ItemShopButtonState.Highlight:
				checkBoxClip = itemCheckClip;
				break;
			case ItemShopButtonState.CheckOn:
				checkBoxClip = itemUnCheckClip;
				break;
			default:
				checkBoxClip = highlightOnClip;
				break;
		}
		
		// The clip goes to the button at the type's integer value, so a type with value 2 changes
		// buttonSound[2].
		buttonSound[(int)curType].audioClip = checkBoxClip;
		
	}
	
	void SetHighlightLine(ITEM_EFFECT_TYPE itemType)
	{
		// Re-enables the previous item's highlight sprite and disables the new item's one, leaving
		// exactly one item in the disabled state.
		if(prevHighlightItem != ITEM_EFFECT_TYPE.Default) {
			highlightList[(int)prevHighlightItem].enabled = true;
		}
		prevHighlightItem = itemType;
		highlightList[(int)itemType].enabled = false;
	}
	
	void Update() 
	{
		foreach(ITEM_EFFECT_TYPE key in MainMgr.inventoryHelper.itemInventoryDict.Keys)
		{
			// During track play, every type in the inventory shows its checkMarkList sprite.
			// Otherwise checkMarkEnableList is shown for equipped items and checkMarkList for the
			// rest, so each item shows exactly one of the two.
			if(RHUI_UIManager.CurrentSceneState == UI_SCENE_STATE.TrackPlay) {
				checkMarkList[(int)key].enabled = true;
			}
			else {
				checkMarkEnableList[(int)key].enabled = mainMgr.inventoryHelper.itemInventoryDict[key].equiped;
				checkMarkList[(int)key].enabled = !mainMgr.inventoryHelper.itemInventoryDict[key].equiped;
			}
		}
	}
	
	void SetItemCheckMark(ITEM_EFFECT_TYPE itemType)
	{
		
		// GoodLuck cannot be toggled from these buttons.
		if(itemType == ITEM_EFFECT_TYPE.GoodLuck) {
			return;
		} 
		
		if(itemType != ITEM_EFFECT_TYPE.Default) {
			
			// A type missing from the dictionary falls back to a newly constructed
			// ItemInventoryInfo, whose fields then decide the branches below.
			ItemInventoryInfo iteminventoryInfo = new ItemInventoryInfo();
			
			if(InventoryHelper.itemInventoryDict.ContainsKey(itemType))
			{
				iteminventoryInfo = InventoryHelper.itemInventoryDict[itemType];
			}
			
			// An equipped item is unequipped and its clip set for the Highlight state. An
			// unequipped item with a count other than zero is equipped and set for CheckOn. An
			// unequipped item with a count of 0 is left unchanged.
			if(iteminventoryInfo.equiped)
			{
				InventoryHelper.EquipItem(itemType, false);
				ChangeCheckBoxAudioClip(ItemShopButtonState.Highlight, itemType);
			}
			else if(iteminventoryInfo.count != 0)
			{ 
				InventoryHelper.EquipItem(itemType, true);
				ChangeCheckBoxAudioClip(ItemShopButtonState.CheckOn, itemType);
			}
		}
	}
}
