/*
 * Wraps an Android plug-in object so game code can create, show and destroy banner and
 * interstitial ads from one component. Awake must run before any other call, because each public
 * ad method forwards to pluginObj. The plug-in reports back with string messages to the FROMJAVA_
 * receivers, and only the interstitial-opened receiver keeps any state.
 */
using UnityEngine;

public class AdMobManager : MonoBehaviour, IRH_AdMob
{
	public AndroidJavaObject pluginObj;
	private bool isIADOpened;
	
	public RHUI_UserPlayCount playCounter = new RHUI_UserPlayCount();
	
	public bool IsIADOpened
	{
		get;
		set;
	}
	
	void Awake()
	{
		// The plug-in answers through UnitySendMessage to this object's FROMJAVA_* receivers.
		pluginObj = new AndroidJavaObject("admob.AdMobPlugin", gameObject.name);
	}
	
	public void InitailizeBanners(AdSize size, AdOrientation orientation, AdHorizontalPosition horPos, AdVerticalPosition verPos)
	{
		// Each enum value is passed to Java as its ToString name.
		pluginObj.Call("InitializeBanner", size.ToString(), orientation.ToString(), horPos.ToString(), verPos.ToString());
	}

	public void InitailizeInterstitialsAds()
	{
		pluginObj.Call("InitializeInterstitial");
	}
	
	public void DisplayBanner()
	{
		pluginObj.Call("ShowBanner");
	}
	
	public void DisplayInterstitialsAds()
	{
		pluginObj.Call("ShowInterstitial");
	}
	
	public void FinalizeBanners()
	{	
		pluginObj.Call("DestroyBanner");
	}
	
	public void FinalizeInterstitialsAds()
	{
		pluginObj.Call("DestroyInterstitial");
	}
	
	private void FROMJAVA_OnBannerLoaded(string isLoaded)
	{		
	}
	
	private void FROMJAVA_OnIADSLoaded(string isLoaded)
	{
	}
	
	private void FROMJAVA_OnIADSOpened(string isOpened)
	{		
		IsIADOpened = isOpened == "true";
	}
	
	private void FROMJAVA_OnIADSClosed(string isClosed)
	{		
	}
	
}
