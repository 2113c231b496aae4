/*
 * A button that opens one of the social service's gift pages (send, wish or inbox), chosen by the
 * type set on the component; any other type value does nothing.
 */
using UnityEngine;
using Melmemex.Data;
using Melmemex.Components;

public class RHUI_OpenGoogleGiftingService : MonoBehaviour 
{
    public GOOGLE_GIFTING_TYPE type;

	void OnClick () 
	{
        RH_SocialGameService service = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();

        switch(type)
        {
            case GOOGLE_GIFTING_TYPE.Gift:
                service.DisplayGiftSendPage();
                break;

            case GOOGLE_GIFTING_TYPE.Wish:
                service.DisplayGiftWishPage();
                break;

            case GOOGLE_GIFTING_TYPE.Inbox:
                service.DisplayInBoxPage();
                break;
        }
	}
}
