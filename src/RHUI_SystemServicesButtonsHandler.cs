/*
 * Handles the service buttons: it reloads the Lobby_Renewal level, opens the achievement page, and
 * opens the social page through the RHUI_FacebookConnect on the same object, which is fetched on
 * enable.
 */
using UnityEngine;
using  Melmemex.Data;
using  Melmemex.Maincore;
using  Melmemex.Components;

public class RHUI_SystemServicesButtonsHandler : MonoBehaviour 
{
	// Facebook Connect
	
	RHUI_FacebookConnect facebookConnect;
	void OnEnable()
	{
		facebookConnect = gameObject.GetComponent<RHUI_FacebookConnect>();
	}
	
	public void GoTitleScene ()
	{
		Application.LoadLevel("Lobby_Renewal");
	}
	
	public void OpenAchivement()
	{
		RH_SocialGameService gameService = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();
		gameService.DisplayAchievementPage();
	}
	
	public void OpenSocialPages() 
	{
		facebookConnect.OpenFacebook();
	}
}
