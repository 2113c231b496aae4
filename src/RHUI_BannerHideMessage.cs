/*
 * On click, removes ad banners through AdMobManager; for premium-pack owners it does nothing.
 */
using UnityEngine;
using Melmemex.Maincore.Helpers;

public class RHUI_BannerHideMessage : MonoBehaviour
{
	public UISprite pauseSprite;
	
	void OnClick ()
	{
		AdMobManager admobManager =	RHSMainManager.Instance.maincoreHelper.GetHelperComponent<AdMobManager>();
		RH_Inventory inventoryHelper =	RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_Inventory>();
		
		if(inventoryHelper.PremiumPack) return;

		admobManager.FinalizeBanners();
    }
}
