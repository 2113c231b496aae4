/*
 * Turns one good-luck item into a randomly drawn effect. Each serialized GoodLuckEffectInfo builds
 * its own item function from its effect type when the element is enabled, and is indexed by that
 * type. ChangeCurrentGoodLuckEffect draws the current type from weighted odds. Initialize wires
 * only that type's function to the game logic, so the draw must happen before Initialize for a
 * drawn effect to apply. Judgment events are forwarded to the current function together with its
 * entry's own value.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Melmemex.Item {
    [System.Serializable]
    public class GoodLuckEffectInfo 
    {
        [SerializeField]
        GOODLUCK_ITEM_EFFECT_TYPE effectType;
        [SerializeField]
        RH_ItemFuncElement itemFunction;
        [SerializeField]
        float effectValue;
        
        public GOODLUCK_ITEM_EFFECT_TYPE EffectType {get{ return effectType;}}
        public RH_ItemFuncElement ItemFunction {get{ return itemFunction;}}
        public float EffectValue {get{ return effectValue;}}
        
        /// <summary>
        /// Replaces any serialized function with a fresh instance for the effect type; for Default
        /// or an unlisted type the field is left as it was.
        /// </summary>
        public void Initialize()
        {
            // Initialize item
            switch(effectType)
            {
            case GOODLUCK_ITEM_EFFECT_TYPE.PerfectLife:
                itemFunction = new PerfectLife();
                break;
			case GOODLUCK_ITEM_EFFECT_TYPE.HammersHigh:
                itemFunction = new HammersHigh();
                break;
			case GOODLUCK_ITEM_EFFECT_TYPE.FeverBoost:
                itemFunction = new FeverBoost();
                break;
			case GOODLUCK_ITEM_EFFECT_TYPE.EasyListening:
                itemFunction = new EasyListening();
                break;
			case GOODLUCK_ITEM_EFFECT_TYPE.CoinPlus:
                itemFunction = new CoinPlus();
                break;
			case GOODLUCK_ITEM_EFFECT_TYPE.AllBuff:
                itemFunction = new AllBuff();
                break;
            
            }
            
            
        }
    }
	
	[System.Serializable]
	public class RH_GoodLuckItemElement : RH_ItemElement 
	{		
        [SerializeField]
        protected List<GoodLuckEffectInfo> goodLuckItemLists;
		// A default GOODLUCK_ITEM_EFFECT_TYPE value
        protected GOODLUCK_ITEM_EFFECT_TYPE currentGoodLuckEffectType = GOODLUCK_ITEM_EFFECT_TYPE.Default;
        protected Dictionary<GOODLUCK_ITEM_EFFECT_TYPE, GoodLuckEffectInfo> goodLuckItemInfoDict = new Dictionary<Item.GOODLUCK_ITEM_EFFECT_TYPE, Item.GoodLuckEffectInfo>();
	
		/// <summary>
		/// The weights add up to 1.0, so FeverBoost, for example, has a 0.35 share; AllBuff and
		/// Default have no entry here.
		/// </summary>
		public ProportionValue<GOODLUCK_ITEM_EFFECT_TYPE>[] effectProportionList =  new ProportionValue<GOODLUCK_ITEM_EFFECT_TYPE>[] {
                                                                                                        ProportionValue.Create(0.15f,GOODLUCK_ITEM_EFFECT_TYPE.PerfectLife),
                                                                                                        ProportionValue.Create(0.35f,GOODLUCK_ITEM_EFFECT_TYPE.FeverBoost),
                                                                                                        ProportionValue.Create(0.25f,GOODLUCK_ITEM_EFFECT_TYPE.HammersHigh),
                                                                                                        ProportionValue.Create(0.05f,GOODLUCK_ITEM_EFFECT_TYPE.EasyListening),
                                                                                                        ProportionValue.Create(0.20f,GOODLUCK_ITEM_EFFECT_TYPE.CoinPlus),
                                                                                                        
                                                                                                        };
		
		// Get value for initialize. But each effected items would be handled in script.
        public override string ItemName
        {
            get
            {
                // Caches the localized name for the GoodLuck item type on first read; that type is
                // set in OnEnable.
                if(string.IsNullOrEmpty(itemName)
					&& RHSMainManager.Instance.dataManager.stringHandler.itemNameDict.ContainsKey(effectType)){
                    itemName = RHSMainManager.Instance.dataManager.stringHandler.itemNameDict[effectType];
				}
                return itemName;
            }
        }
		public Dictionary<GOODLUCK_ITEM_EFFECT_TYPE, GoodLuckEffectInfo> GoodLuckItemInfoDict {
			get{ return goodLuckItemInfoDict;} 
        }
        public GOODLUCK_ITEM_EFFECT_TYPE CurrentGoodLuckEffectType {
			get{ return currentGoodLuckEffectType;} 
        }
        public override float EffectValue {
			get
			{
				// Returns 0 because each drawn effect carries its own value in
				// GoodLuckEffectInfo.EffectValue.
				return 0f;	
			}
        }
        
        public List<GoodLuckEffectInfo> GoodLuckItemLists{ get{ return goodLuckItemLists;}}
		public override string ItemDescription {
			get 
			{
				// Prefers a message for the drawn effect and falls back to the generic good-luck
				// message.
				if(RHSMainManager.Instance.dataManager.stringHandler.goodLuckItemMessageDict.ContainsKey(currentGoodLuckEffectType)){
					return RHSMainManager.Instance.dataManager.stringHandler.goodLuckItemMessageDict[currentGoodLuckEffectType];	
				}
                
                return RHSMainManager.Instance.dataManager.stringHandler.itemMessageDict[ITEM_EFFECT_TYPE.GoodLuck];
			}
		}

		/// <summary>
		/// Does not call the base OnEnable, so the inherited ItemFunction stays null; this
		/// element's functions live only in the per-effect entries.
		/// </summary>
		protected override void OnEnable()
		{
			effectType = ITEM_EFFECT_TYPE.GoodLuck;
            
            // Initialize the   GoodluckEffect list
            goodLuckItemInfoDict = new Dictionary<GOODLUCK_ITEM_EFFECT_TYPE, GoodLuckEffectInfo>();
			if(goodLuckItemLists == null) goodLuckItemLists = new List<GoodLuckEffectInfo>();
            foreach(GoodLuckEffectInfo info in goodLuckItemLists)
            {
                info.Initialize();
                // Set for easy reference
                    goodLuckItemInfoDict[info.EffectType] = info;
            }
		}
		
		public void ResetCurrentGoodLuckEffect(){
			// After a reset to Default, the next Initialize needs a Default entry in the lookup.
			currentGoodLuckEffectType = GOODLUCK_ITEM_EFFECT_TYPE.Default;
		}
		
		public void ChangeCurrentGoodLuckEffect()
		{
			currentGoodLuckEffectType = ProportionValue.ChooseByRandom(effectProportionList);  
		} 
		
		public override void Initialize (RH_GameLogic logicMgr)
		{
			
			// Initialize state for using on each ref instance
            if(goodLuckItemInfoDict[currentGoodLuckEffectType].ItemFunction != null)
            {
			goodLuckItemInfoDict[currentGoodLuckEffectType].ItemFunction.Initialize(this, logicMgr,goodLuckItemInfoDict[currentGoodLuckEffectType].EffectValue);
			
			// Check behavior
            if(goodLuckItemInfoDict[currentGoodLuckEffectType].ItemFunction.behaviorType == ITEM_BEHAVIOR_TYPE.EventDriven)
			{
                logicMgr.JudgeEvent += OnItemEffect;
			}
            }
			IsInitialized = true;		
		}
		
		protected override void OnItemEffect (RH_GameLogic sender, JUDGE_TYPE judge)
		{
            // For AllBuff, the value handed on is the AllBuff entry's EffectValue.
            goodLuckItemInfoDict[currentGoodLuckEffectType].ItemFunction.OnItemEffect(sender, judge,goodLuckItemInfoDict[currentGoodLuckEffectType].EffectValue);
		}
	}
}
