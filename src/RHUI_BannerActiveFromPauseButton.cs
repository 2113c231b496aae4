/*
 * When enabled, shows the ad banner unless the player owns the premium pack.
 */
using UnityEngine;
using Melmemex.Maincore.Helpers;

public class RHUI_BannerActiveFromPauseButton : MonoBehaviour
{
	void OnEnable()
	{
		AdMobManager admobManager =	RHSMainManager.Instance.maincoreHelper.GetHelperComponent<AdMobManager>();
		RH_Inventory inventoryHelper =	RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_Inventory>();

		if(!inventoryHelper.PremiumPack) admobManager.DisplayBanner();
	}
}
