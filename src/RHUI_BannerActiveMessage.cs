/*
 * On click, enables pauseSprite, and for players without the premium pack also shows the ad
 * banner.
 */
using UnityEngine;
using Melmemex.Maincore.Helpers;

public class RHUI_BannerActiveMessage : MonoBehaviour
{
	public UISprite			pauseSprite;
	
	void OnClick ()
	{
		AdMobManager admobManager =	RHSMainManager.Instance.maincoreHelper.GetHelperComponent<AdMobManager>();
		RH_Inventory inventoryHelper =	RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_Inventory>();
		
		if(inventoryHelper.PremiumPack)
        {
			pauseSprite.enabled = true;
		}
		else
		{
			pauseSprite.enabled = true;
			
			admobManager.DisplayBanner();
		}
	}
}
