/*
 * Shows the icon and text of one inventory item on sprite and label components. Initialize runs
 * when the maincore helper raises finishedEvent. It runs again from Update whenever itemType
 * differs from the last type applied, which preSelectedItemType records.
 */
using Melmemex.Item;
using Melmemex.Maincore;
using Melmemex.Maincore.Helpers;
using UnityEngine;

public class TEST_ItemIcon01 : MonoBehaviour
{
    public UISprite targetSpriteComponent;

    public UILabel targetLabelComponent;

    public ITEM_EFFECT_TYPE itemType = ITEM_EFFECT_TYPE.Default;

    private ITEM_EFFECT_TYPE preSelectedItemType;

    private RH_Inventory inventoryHelper;
    /// <summary>
    /// Looked up on first use and cached.
    /// </summary>
    private RH_Inventory InventoryHelper
    {
        get
        {
            if (inventoryHelper == null)
            {
                inventoryHelper = RH_S_MaincoreHelper.Instance.GetHelperComponent<RH_Inventory>();
            }

            return this.inventoryHelper;
        }
    }

    void Awake()
    {
        RH_S_MaincoreHelper.Instance.finishedEvent += this.Initialize;
    }

    // Update is called once per frame
    void Update()
    {
        if (preSelectedItemType != itemType)
        {
            this.Initialize();
        }
    }

    void Initialize()
    {
        RH_Item targetItem = new RH_Item();

        if (this.itemType != ITEM_EFFECT_TYPE.Default)
        {
            // A type missing from the inventory falls back to a new RH_Item, so the sprite and
            // label are still assigned from it.
            if (this.InventoryHelper.itemInventoryDict.ContainsKey(itemType))
            {
                targetItem = this.InventoryHelper.itemInventoryDict[this.itemType].itemElement;
            }

            if (targetSpriteComponent != null)
            {
                targetSpriteComponent.atlas = targetItem.Atlas;
                targetSpriteComponent.spriteName = targetItem.EnableSpriteName;
                targetSpriteComponent.MakePixelPerfect();
            }

            if (targetLabelComponent != null)
            {
                targetLabelComponent.text = targetItem.ItemString;
            }
        }
        
        // Recorded even for Default, which changes no components, so Update stops re-running
        // Initialize until itemType changes again.
        this.preSelectedItemType = itemType;
    }
}
