/*
 * Shows which good-luck effect was drawn and animates when that effect fires. Designer-set sprite
 * entries are indexed by effect type. Initialize then reads the element's current effect,
 * subscribes OnEffect to the matching item functions and switches the target sprite to that
 * effect's atlas and sprite name.
 */
using UnityEngine;
using System.Collections.Generic;
using Melmemex.Item;

namespace Melmemex.IngameUI
{
    [System.Serializable]
    public class GoodLuckIngameItemSpriteInfo
    {
        [SerializeField]
        public UIAtlas atlas;
        [SerializeField]
        public string ingameSpriteName;
        UISprite ingameSprite;
        
        [SerializeField]
        public GOODLUCK_ITEM_EFFECT_TYPE effectType =  GOODLUCK_ITEM_EFFECT_TYPE.Default;

        public UISprite IngameSprite
        {
            get
            {
                // Builds the sprite on first access and returns the same instance afterwards.
                if(ingameSprite == null)
                {
                    ingameSprite = new UISprite();
                    ingameSprite.atlas = atlas;
                    ingameSprite.spriteName = ingameSpriteName;
                }
                return ingameSprite ;
            }
        }
    }
	
    [AddComponentMenu("Melmemex/Ingame UI/GoodLuck Item Icon")]
    public class RH_CP_GoodLuckItemIcon : RH_CP_ItemIcon
    {
        public List<GoodLuckIngameItemSpriteInfo> spriteInfo;
        
        public UISprite targetSprite;
        Dictionary<GOODLUCK_ITEM_EFFECT_TYPE,GoodLuckIngameItemSpriteInfo> spriteInfoDict = new Dictionary<GOODLUCK_ITEM_EFFECT_TYPE, GoodLuckIngameItemSpriteInfo>();
        
        void OnEnable()
        {
            // Initialize the dict
            foreach(GoodLuckIngameItemSpriteInfo info in spriteInfo)
            {
                // A later entry with the same effect type replaces an earlier one.
                spriteInfoDict [info.effectType] = info;

            }
        }

        public override void Initialize(RH_ItemElement itemElement, RH_GameLogic logicMgr)
        {
            // Fills the lookup here as well, so it is ready even if Initialize runs before Unity
            // has enabled this component.
            OnEnable();
            
            // Sets for effect indepdent state
            RH_GoodLuckItemElement goodLuckElement = itemElement as RH_GoodLuckItemElement;
            
            // Project case for all buff event
            if(goodLuckElement.CurrentGoodLuckEffectType == GOODLUCK_ITEM_EFFECT_TYPE.AllBuff)
            {
                // For AllBuff, every listed sub-effect other than Default is subscribed, so the
                // icon animates whenever any of them raises its effect event.
                foreach(GoodLuckEffectInfo info in goodLuckElement.GoodLuckItemLists)
                {
                    if(info.EffectType != GOODLUCK_ITEM_EFFECT_TYPE.Default &&
                        info.EffectType != GOODLUCK_ITEM_EFFECT_TYPE.Default )
                    {
                        info.ItemFunction.itemEffecEvent += new System.Action(OnEffect);
                    }
                }
            }
            else if(goodLuckElement.CurrentGoodLuckEffectType != GOODLUCK_ITEM_EFFECT_TYPE.Default)
            {
                goodLuckElement.GoodLuckItemInfoDict[goodLuckElement.CurrentGoodLuckEffectType].ItemFunction.itemEffecEvent += new System.Action(OnEffect);
            }
            
            if(targetSprite != null)
            {
                // spriteInfo must hold an entry for whatever type is current, Default included, or
                // this lookup throws.
                targetSprite.atlas = spriteInfoDict[goodLuckElement.CurrentGoodLuckEffectType].atlas;
                targetSprite.spriteName = spriteInfoDict[goodLuckElement.CurrentGoodLuckEffectType].ingameSpriteName;
                
                targetSprite.MakePixelPerfect();
            }
        }
        

    }
}
