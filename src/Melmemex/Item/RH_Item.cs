/*
 * Defines the item data assets and the effect functions behind them. An RH_ItemElement asset picks
 * a function object from its effect type when enabled. Initialize gives that function the element,
 * the game logic and the effect value, and subscribes the element to the logic's judgment event
 * only when the function is event-driven. Initialize-type functions change the logic's extra
 * values once, while event-driven ones act on each judgment; any function raises itemEffecEvent so
 * tray icons can animate.
 */
using UnityEngine;
using System.Collections.Generic;
using Melmemex.Item;

namespace Melmemex.Item
{
    [System.Serializable]
    public class ItemSpriteInfo 
    {
        [SerializeField]
        public UIAtlas atlas;
        [SerializeField]
        public string enableSpriteName;
        [SerializeField]
        public string disableSpriteName;
        
        UISprite _enableSprite;
        UISprite _disableSprite;
        
        public UISprite EnableSprite 
        {
            get
            {
                // Each sprite is built on first access and cached.
                if(_enableSprite == null)
                {
                    _enableSprite = new UISprite();
                    _enableSprite.atlas = atlas;
                    _enableSprite.spriteName = enableSpriteName;
                }
                return _enableSprite;
            }
        }
        public UISprite DisableSprite 
        {
            get
            {
                if(_disableSprite == null)
                {
                    _disableSprite = new UISprite();
                    _disableSprite.atlas = atlas;
                    _disableSprite.spriteName = disableSpriteName;
                }
                return _disableSprite;
            }
        }
        
    }
    
	[System.Serializable]
	public class RH_Item : ScriptableObject , System.IComparable<RH_Item>
	{
		[SerializeField]
		protected ITEM_PURCHASE_TYPE valueType;
        
        [SerializeField]
        protected ItemSpriteInfo spriteInfo;
		
		//using this variables for both stat value and price
		[SerializeField]
		protected int value; 
		[SerializeField]
		protected string itemName;
        
        [SerializeField]
        protected GameObject ingameIconPrefeb;
		
		[SerializeField]
		protected ITEM_EFFECT_TYPE effectType = ITEM_EFFECT_TYPE.Default;
		
		// Virtual Properties
		public virtual string ItemName {get {return itemName;}}
		public GameObject IngameIconPrefeb {get{ return ingameIconPrefeb;}}
		public ITEM_PURCHASE_TYPE ValueType{get {return valueType;}}
		public int Value{get{ return value;}}
		public ITEM_EFFECT_TYPE EffectType{get{return effectType;}}
        
        /// <summary>
        /// These read through spriteInfo, so the asset must have it assigned.
        /// </summary>
        public string EnableSpriteName {get{ return spriteInfo.enableSpriteName;}}
        public string DisableSpriteName {get{ return spriteInfo.disableSpriteName;}}
        public UIAtlas Atlas {get{ return spriteInfo.atlas;}}
        
        public ItemSpriteInfo SpriteInfo {get{ return spriteInfo;}}
        
		/// <summary>
		/// Set by Initialize; subclasses that override Initialize without calling the base must set
		/// it themselves.
		/// </summary>
		public bool IsInitialized { get; protected set;}
		
		public string ItemString{
			get{ return EffectType.ToString();}
		}
		
		public virtual string ItemDescription {
			get { return "Item."; }
		}
		
		public virtual void Initialize(RH_GameLogic logicMgr)
		{
			IsInitialized = true;
		}
		
		protected virtual void OnItemEffect(RH_GameLogic sender, JUDGE_TYPE judge){}
		
		public virtual void ChangeBuffState(ITEM_BUFF_STATE state){}

		
		/// <summary>
		/// Orders items by the integer value of their effect type only, so two items with the same
		/// type compare as equal.
		/// </summary>
		public int CompareTo(RH_Item compareItem)
		{
			int[] cmpNumber = new int[2];
			
			cmpNumber[0] = (int)effectType;
			cmpNumber[1] = (int)compareItem.effectType;
			
			if(cmpNumber[0] > cmpNumber[1]) return 1;
			if(cmpNumber[0] == cmpNumber[1]) return 0;

			return -1;
		}

	}
	
	[System.Serializable]
	public class RH_ItemElement : RH_Item , System.IComparable<RH_ItemElement>
	{
		[SerializeField]
		protected float effectValue;
		
		string itemDescription = string.Empty;
		
		RH_ItemFuncElement itemFunction;
		
		// Virtual Properties

		public virtual float EffectValue {get{ return effectValue;}	}
		public RH_ItemFuncElement ItemFunction	{get{return itemFunction;}}
		
		public override string ItemName {
			
			get{
				
				// Check the item name is set manually
				if(string.IsNullOrEmpty(itemName)
					&& RHSMainManager.Instance.dataManager.stringHandler.itemNameDict.ContainsKey(effectType)){
					itemName = RHSMainManager.Instance.dataManager.stringHandler.itemNameDict[effectType];
				}
				Debug.Log(itemName);
				return itemName; 
			}
		}
		public override string ItemDescription {
			get {
				//  Avoid Data loss after compile for matching the item descriptaion.
					if(string.IsNullOrEmpty(itemDescription)
						&& RHSMainManager.Instance.dataManager.stringHandler.itemMessageDict.ContainsKey(EffectType)){
						itemDescription =	RHSMainManager.Instance.dataManager.stringHandler.itemMessageDict[EffectType];
					}
				
					return itemDescription;
				}
		}
		
		// Initialize state values on inspector
		protected virtual void OnEnable()
		{
			
			// CoinPlus, AllBuff, GoodLuck and Default have no case here, so such elements keep a
			// null function and Initialize only marks them initialized.
			switch(effectType)
			{
			case ITEM_EFFECT_TYPE.PerfectLife:
				itemFunction = new PerfectLife();
				break;
			case ITEM_EFFECT_TYPE.HammersHigh:
				itemFunction = new HammersHigh();
				break;
			case ITEM_EFFECT_TYPE.FeverBoost:
				itemFunction = new FeverBoost();
				break;
			case ITEM_EFFECT_TYPE.EasyListening:
				itemFunction = new EasyListening();
				break;
			case ITEM_EFFECT_TYPE.ComboShield:
				itemFunction = new ComboShild();
				break;
			}
		}
		
		// Main logic
		public override void Initialize(RH_GameLogic logicMgr)
		{
			// Initialize state for using on each ref instance
            if (itemFunction != null)
                itemFunction.Initialize(this, logicMgr, effectValue);
			
			// Check behavior
			if(itemFunction != null && itemFunction.behaviorType == ITEM_BEHAVIOR_TYPE.EventDriven)
			{
				logicMgr.JudgeEvent += OnItemEffect;
			}
			
			base.Initialize(logicMgr);
		}
		
		protected override void OnItemEffect (RH_GameLogic sender, JUDGE_TYPE judge)
		{
            if (itemFunction != null)
            {
                itemFunction.OnItemEffect(sender, judge, effectValue);
            }
		}


		public int CompareTo (RH_ItemElement compareItem)
		{
			return base.CompareTo(compareItem);
		}

	}
	
	public class RH_ItemFuncElement
	{
		/// <summary>
		/// Raised whenever the function reports that its effect happened; tray icons subscribe to
		/// it.
		/// </summary>
		public event System.Action itemEffecEvent;
		
		/// <summary>
		/// Decides whether the owning element subscribes to judgment events (EventDriven) or the
		/// whole effect is applied during Initialize.
		/// </summary>
		public virtual ITEM_BEHAVIOR_TYPE behaviorType { get; protected set;}
		protected RH_ItemElement itemElement;
		
		public virtual float EffectValue {get;protected set;}
		
		protected RH_GameLogic targetManager;
		
		public virtual void Initialize(RH_ItemElement itemElement, RH_GameLogic targetManager, float effectValue)
		{
			// Stores the element, value and logic for subclasses; overrides call this first and
			// then apply their own effect.
			this.itemElement = itemElement;
			this.EffectValue = effectValue;
			
			this.targetManager = targetManager;
		}
		
		/// <summary>
		/// The default reaction raises the effect event on every judgment, whatever the judgment
		/// was.
		/// </summary>
		public virtual void OnItemEffect(RH_GameLogic sender, JUDGE_TYPE judge, float value)
		{
			// Call ItemEffectEvent
			CallItemEffectEvent();
		}
		
		public virtual void CallItemEffectEvent() 
		{if(itemEffecEvent != null) itemEffecEvent();}
		
		public virtual int GetEffectCount(){ return 0; }
	}
	
	public class PerfectLife : RH_ItemFuncElement
	{
		public override ITEM_BEHAVIOR_TYPE behaviorType {get{ return ITEM_BEHAVIOR_TYPE.EventDriven;}}
		
		public override void OnItemEffect(RH_GameLogic sender, JUDGE_TYPE judge, float value)
		{
			// Each PERFECT judgment adds the effect value to HP: with a value of 2, three perfects
			// add 6.
			if(judge == JUDGE_TYPE.PERFECT)
			{
				sender.HP += value;
				CallItemEffectEvent();		
			}
		}
	}
	
	public class ComboShild : RH_ItemFuncElement
	{
		public override ITEM_BEHAVIOR_TYPE behaviorType {get{ return ITEM_BEHAVIOR_TYPE.Initialize;}}
		
		public override void Initialize(RH_ItemElement itemElement, RH_GameLogic targetManager, float effectValue)
		{
			base.Initialize(itemElement, targetManager, effectValue);
			
			// Instance specific call
			targetManager.extraValue.comboDefence += (int)effectValue;	
		}
		
	}
	
	public class FeverBoost : RH_ItemFuncElement
	{
		public override ITEM_BEHAVIOR_TYPE behaviorType {get{ return ITEM_BEHAVIOR_TYPE.EventDriven;}}
		
		public override void OnItemEffect(RH_GameLogic sender, JUDGE_TYPE judge, float value)
		{
			// Acts only during fever, adding the truncated value to the combo on PERFECT, GREAT or
			// GOOD; a value of 1.5 adds 1 per hit, and other judgments add nothing.
			if(sender.isFever == true)
			{
				switch(judge)
				{
				case JUDGE_TYPE.PERFECT:
				case JUDGE_TYPE.GREAT:
				case JUDGE_TYPE.GOOD:
					sender.combo += (int)value;
					CallItemEffectEvent();
					break;
				default:
					break;
				}
			}
		}
	}
	
	public class HammersHigh : RH_ItemFuncElement
	{
		public override ITEM_BEHAVIOR_TYPE behaviorType {get{ return ITEM_BEHAVIOR_TYPE.Initialize;}}
		
		public override void Initialize (RH_ItemElement itemElement, RH_GameLogic targetManager, float effectValue) 
		{
			base.Initialize(itemElement, targetManager, effectValue);
			
			// Adds once per Initialize, so several such items stack by addition.
			targetManager.HammersHighEvent += OnEffect;
			targetManager.extraValue.hammersHigh += effectValue;
		}
		
		void OnEffect(RH_GameLogic logicMgr, float value){
			CallItemEffectEvent();
		}
	}
	
	public class EasyListening : RH_ItemFuncElement
	{
		public override ITEM_BEHAVIOR_TYPE behaviorType {get{ return ITEM_BEHAVIOR_TYPE.Initialize;}}
		
		public override void Initialize (RH_ItemElement itemElement, RH_GameLogic targetManager, float effectValue) {
			base.Initialize(itemElement, targetManager, effectValue);

			// Multiplies rather than adds, so two items of 1.2 turn a judgeExtra of 1.0 into 1.44.
			targetManager.extraValue.judgeExtra *= effectValue;
		}
	}
	
	public class CoinPlus : RH_ItemFuncElement
	{
		public override ITEM_BEHAVIOR_TYPE behaviorType {get{ return ITEM_BEHAVIOR_TYPE.Initialize;}}
		
		public override void Initialize (RH_ItemElement itemElement, RH_GameLogic targetManager, float effectValue) {
			
			base.Initialize(itemElement, targetManager, effectValue);
			
			// Extra value is a value witch manages each level data state.
            targetManager.CoinBoxEvent += OnEffect;
			targetManager.extraValue.coinPlus = true;
		}
		
		void OnEffect(int value){
			CallItemEffectEvent();
		}
	}
	
	public class AllBuff : RH_ItemFuncElement
	{
        protected List<GoodLuckEffectInfo> goodLuckItemInfoList;
		/// <summary>
		/// Event-driven, so the good-luck element forwards every judgment here, and this class
		/// passes it on to the sub-effects.
		/// </summary>
		public override ITEM_BEHAVIOR_TYPE behaviorType {get{ return ITEM_BEHAVIOR_TYPE.EventDriven;}}
		
		public override void Initialize (RH_ItemElement itemElement, RH_GameLogic targetManager, float effectValue) 
		{
			base.Initialize(itemElement, targetManager, effectValue);
			
			// This types of items has a element items and theses are initialize when the goodluck itemElement is initialized. 
			// (is For last chance event.)
			// By the call cast state, aleady item is initialized.
			RH_GoodLuckItemElement goodluckItemElement = itemElement as RH_GoodLuckItemElement;
			// itemElement must be an RH_GoodLuckItemElement, whose entries already hold functions
			// built in its OnEnable.
			goodLuckItemInfoList = goodluckItemElement.GoodLuckItemLists;
			
			foreach(GoodLuckEffectInfo info in goodLuckItemInfoList)
			{
                if(info.EffectType !=  GOODLUCK_ITEM_EFFECT_TYPE.AllBuff 
               && info.EffectType != GOODLUCK_ITEM_EFFECT_TYPE.Default)
                {
                    if(info.ItemFunction != null)
                    {
                        // Each sub-effect is initialized with its own entry value, so the
                        // Initialize-type effects apply at once alongside AllBuff.
                        info.ItemFunction.Initialize(itemElement, targetManager, info.EffectValue);
                    }
                }
			}
			
		}
		
		public override void OnItemEffect (RH_GameLogic sender, JUDGE_TYPE judge, float value)
		{
			// Call the item function with the allBuff item type.
			foreach(GoodLuckEffectInfo info in goodLuckItemInfoList)
			{
				if(info.EffectType !=  GOODLUCK_ITEM_EFFECT_TYPE.AllBuff 
					&& info.EffectType != GOODLUCK_ITEM_EFFECT_TYPE.Default)
				{
					// Every sub-function receives the value passed in here, not its own entry
					// value; sub-functions that keep the default reaction raise their effect event
					// on every judgment.
					info.ItemFunction.OnItemEffect(sender, judge, value);
				}
			}
		}
	}
	
	
}
