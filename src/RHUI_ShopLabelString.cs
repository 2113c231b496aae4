/*
 * Fills this object's UILabel once, at Start, with the price text the purchase helper keeps for
 * itemType, so later changes to that text are not shown.
 */
using UnityEngine;
using Melmemex.Data;
using Melmemex.Purchase;

public class RHUI_ShopLabelString : MonoBehaviour 
{
    private UILabel targetLabel;

    public CASH_PURCHASE_ITEM_TYPE itemType;

	void Start () 
	{
        if (targetLabel == null)
        {
            targetLabel = gameObject.GetComponent<UILabel>();
        }

        targetLabel.text = RHSMainManager.Instance.purchaseHelper.CoseStringDict[itemType];
	}
}
