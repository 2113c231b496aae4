/*
 * A ScriptableObject base for shop items. It holds a serialized price, reports LP as its type by
 * default, and shows the price as the button text. Subclasses apply their reward, then call
 * PurchaseFunction here to run the finish callback.
 */
using System;

using UnityEngine;

using Melmemex.Purchase;


[Serializable]
public class RH_PurchaseElement : ScriptableObject
{
    [SerializeField]
    protected float price;

    public virtual PURCHASE_TYPE PurchaseType
    {
        get
        {
            return PURCHASE_TYPE.LP;
        }
    }

    public virtual float Price
    {
        get
        {
            return price;
        }
    }

    public virtual string ButtonString
    {
        get 
        {
            // Plain float formatting, so a price of 300 shows as "300".
            return price.ToString();
        }
    }
    

    /// <summary>
    /// A null callback is skipped.
    /// </summary>
    public virtual void PurchaseFunction(Action callBackFuncOnFinish = null)
    {
        if (callBackFuncOnFinish != null)
        {
            callBackFuncOnFinish();
        }
    }


}
