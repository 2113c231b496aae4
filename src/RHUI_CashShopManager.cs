/*
 * Opens and closes the coin and LP shop panels by toggling their objects; the methods are private
 * and have no callers here, so they can only be reached by name through Unity messaging.
 */
using UnityEngine;

public class RHUI_CashShopManager : MonoBehaviour 
{	
    public GameObject coinShop;
    public GameObject lpShop;

    void  OpenCoinShop() 
    {
        coinShop.SetActive(true);
    }

    void OpenLPShop()
    {
        lpShop.SetActive(true);
    }

    void CloseCoinShop()
    {
        coinShop.SetActive(false);
    }

    void CloseLPShop()
    {
        lpShop.SetActive(false);
    }
}
