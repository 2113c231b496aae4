/*
 * Shows an AdMob banner at the bottom centre while this object is active. It skips everything when
 * the inventory helper reports PremiumPack: banners are set up and displayed in Start and
 * finalized in OnDisable.
 */
using UnityEngine;



public class RHUI_AdMobToResult : MonoBehaviour 
{
	
		public AdMobManager adMobManager;
	
	
		void Start()
		{
			Melmemex.Maincore.Helpers.RH_Inventory inventory = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<Melmemex.Maincore.Helpers.RH_Inventory>();
			if(inventory.PremiumPack)
			{
				return;
			}	
			
			
			adMobManager.InitailizeBanners(AdSize.IAB_BANNER, AdOrientation.HORIZONTAL, AdHorizontalPosition.CENTER_HORIZONTAL, AdVerticalPosition.BOTTOM);
			adMobManager.DisplayBanner();
		}
		
		void OnDisable()
		{
			Melmemex.Maincore.Helpers.RH_Inventory inventory = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<Melmemex.Maincore.Helpers.RH_Inventory>();
			// The same premium check as Start, so a premium user skips finalizing banners that
			// Start never created.
			if(inventory.PremiumPack)
			{
				return;
			}
			
			
			adMobManager.FinalizeBanners();
		}
}
