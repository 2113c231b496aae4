/*
 * Draws four debug buttons that show or destroy banner and interstitial ads through the linked
 * AdMobManager, then writes the outcome to a label. Each button first checks that the manager's
 * plug-in object exists, and it logs FAILED instead of calling when it does not.
 */
using UnityEngine;

public class AdMobManagerDebug : MonoBehaviour
{
	public AdMobManager adMobMgr;
	public UILabel debugLog;
	
	void Start()
	{
	}
	
	/// <summary>
	/// Overwrites the label, replacing any message written by a button.
	/// </summary>
	public void SetJavaLog(string str)
	{
		debugLog.text = str;
	}
	
	void OnGUI()
	{
		if (GUI.Button (new Rect (0, 50 ,200, 200), "Banner"))
		{
			if(null != adMobMgr.pluginObj)
			{
				adMobMgr.DisplayBanner();
				debugLog.text = "DisplayBanner";
			}
			else
			{
				debugLog.text = "DisplayBanner FAILED";
			}
		}
		
		if (GUI.Button (new Rect (0, 250 ,200, 200), "AD"))
		{
			if(null != adMobMgr.pluginObj)
			{
				adMobMgr.DisplayInterstitialsAds();
				debugLog.text = "DisplayInterstitialsAds";
			}
			else
			{
				debugLog.text = "DisplayInterstitialsAds FAILED";
			}
		}
		
		if (GUI.Button (new Rect (650, 50 ,200, 200), "Banner Destroy"))
		{
			if(null != adMobMgr.pluginObj)
			{
				adMobMgr.FinalizeBanners();
				debugLog.text = "FinalizeBanners Success";
			}
			else
			{
				debugLog.text = "FinalizeBanners FAILED";
			}
		}
		
		if (GUI.Button (new Rect (650, 250 ,200, 200), "AD Destroy"))
		{
			if(null != adMobMgr.pluginObj)
			{
				adMobMgr.FinalizeInterstitialsAds();
				debugLog.text = "FinalizeInterstitialsAds Success";
			}
			else
			{
				debugLog.text = "FinalizeInterstitialsAds FAILED";
			}
		}
	}
	
}
