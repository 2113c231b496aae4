/*
 * Builds the options popup on top of RHUI_VolumeManager. When enabled it scales in, applies the
 * volume settings, and subscribes to its window's close event. On close it scales out, stores the
 * volumes and saves the game state. During gameplay, for players without the premium pack, it
 * removes ad banners while open and shows them again when disabled. The Escape key forwards an
 * OnClick message to the blocking object.
 */
using UnityEngine;

using Melmemex;
using Melmemex.UI;
using Melmemex.Maincore.Helpers;

[AddComponentMenu("Melmemex/UI/Option popup Component")]
public class RH_CP_PopupOption : RHUI_VolumeManager
{
    public TweenScale targetTweenScale;
    public GameObject windowBlkObj;

    void Start()
    {
        // Tweens from zero to full scale. Play(true) runs forward on open, and Play(false) runs in
        // reverse on close.
        targetTweenScale.to = new Vector3(1f, 1f, 1f);
        targetTweenScale.from = new Vector3(0f, 0f, 0f);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (windowBlkObj != null)
            {
                // SendMessage calls OnClick on the components of windowBlkObj.
                windowBlkObj.SendMessage("OnClick");
            }
        }
    }


    void OnEnable()
    {
        targetTweenScale.Play(true);
        // Subscribes on every enable. RH_CP_PopupWindow.CloseWindow clears all handlers, so the
        // handler does not pile up across openings.
        gameObject.GetComponent<RH_CP_PopupWindow>().OnCloseEvent += this.OnOptionPopupWindowClosed;

        SetVolumeParameter();

        // Banners are only touched during gameplay and only for players without the premium pack.
        if(RHUI_UIManager.IsGamePlay)
        {
            AdMobManager adMob = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<AdMobManager>();
            RH_Inventory inventory = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_Inventory>();

            if (!inventory.PremiumPack)
            {
                adMob.FinalizeBanners();
            }
        }
    }

    void OnDisable()
    {
        if(RHUI_UIManager.IsGamePlay)
        {
            AdMobManager adMob = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<AdMobManager>();
            RH_Inventory inventory = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_Inventory>();

            if (!inventory.PremiumPack)
            {
                adMob.DisplayBanner();
            }
        }

    }

    /// <summary>
    /// RH_CP_PopupWindow adds CloseWindow before activation, and this handler is added in OnEnable
    /// after it. So this runs after the window has already been deactivated, from the delegate list
    /// captured when the event was raised.
    /// </summary>
    void OnOptionPopupWindowClosed(PopupWindowResult result)
    {
        targetTweenScale.Play(false);
        SetVolumeToDataManager();
        RHSMainManager.Instance.saveLoadHelper.Save(SaveType.SaveGameState);
    }



}
