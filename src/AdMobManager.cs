using UnityEngine;

public class AdMobManager : MonoBehaviour, IRH_AdMob
{
	public AndroidJavaObject pluginObj;
	private bool isIADOpened;
	
	public RHUI_UserPlayCount playCounter;
	
	public bool IsIADOpened
	{
		get;
		set;
	}
	
	public void InitailizeBanners(AdSize size, AdOrientation orientation, AdHorizontalPosition horPos, AdVerticalPosition verPos)
	{
		
	}

	public void InitailizeInterstitialsAds()
	{
		
	}
	
	public void DisplayBanner()
	{
	}
	
	public void DisplayInterstitialsAds()
	{
	}
	
	public void FinalizeBanners()
	{	
	}
	
	public void FinalizeInterstitialsAds()
	{
	}
	
	private void FROMJAVA_OnBannerLoaded(string isLoaded)
	{		
	}
	
	private void FROMJAVA_OnIADSLoaded(string isLoaded)
	{
	}
	
	private void FROMJAVA_OnIADSOpened(string isOpened)
	{		
	}
	
	private void FROMJAVA_OnIADSClosed(string isClosed)
	{		
	}
	
}
