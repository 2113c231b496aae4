/*
 * Runs in edit mode as well as play mode and exposes an item effect type in the inspector. The
 * Inventory property fetches the inventory helper from the maincore helper singleton on first read
 * and reuses the cached reference afterwards.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TEST_GetItemSprite : MonoBehaviour
{
    public Melmemex.Item.ITEM_EFFECT_TYPE itemType;

    private Melmemex.Maincore.Helpers.RH_Inventory inventory = null;
    /// <summary>
    /// Fetches the helper only while the cached field is null, so a helper that is destroyed later
    /// is fetched again on the next read.
    /// </summary>
    public Melmemex.Maincore.Helpers.RH_Inventory Inventory
    {
        get
        {
            if( inventory == null )
                inventory = Melmemex.Maincore.RH_S_MaincoreHelper.Instance.GetHelperComponent<Melmemex.Maincore.Helpers.RH_Inventory>();

            return inventory;
        }
    }

	// Use this for initialization
	void Awake() {
        if (inventory == null)
        {
        }
	}
	
	void Start () 
    {

	}

	void Update () 
    {
	}
}
