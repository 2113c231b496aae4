/*
 * Handles Escape during play. From Playing it pauses through UIManager and switches to Pause. From
 * Pause it sends OnResume to its own GameObject and removes ad banners for non-premium players.
 * Escape does nothing in any other state, including the Popup state that RHUI_BackButtonComponent
 * sets while a window is open.
 */
using UnityEngine;

[AddComponentMenu("Melmemex/UI/Back Button Manager")]
public class RHUI_BackButtonManager : MonoBehaviour
{
    public RHInGameUI               UIManager;
	public GameObject				exitWindow;
	
	public IN_GAME_UI_STATE  		currentState;
    private GAME_STATE              preGameState;

    public void SetUIState(IN_GAME_UI_STATE state)
    {
        currentState = state;
    }

	// Update is called once per frame
	void Update ()
	{
        // Escape is ignored until game data has loaded.
        if (!RHSMainManager.Instance.gameDataLoaded)
	    {
	        return;	
	    }
        if (Input.GetKeyDown(KeyCode.Escape) && RHSMainManager.Instance.popupWindowMananger.IsEnableToProcessPopup)
		{
            switch (currentState)
            {
                case IN_GAME_UI_STATE.Playing:
                    Back_Pause();
                    break;
                case IN_GAME_UI_STATE.Pause:
                    Pause_End();
                    break;
            }
		}
	}
    void Pause_End()
    {
        // SendMessage reaches this object's own OnResume below and any other component on this
        // GameObject that has that method.
        gameObject.SendMessage("OnResume");
		AdMobManager admobManager =	RHSMainManager.Instance.maincoreHelper.GetHelperComponent<AdMobManager>();
		Melmemex.Maincore.Helpers.RH_Inventory inventoryHelper =	RHSMainManager.Instance.maincoreHelper.GetHelperComponent<Melmemex.Maincore.Helpers.RH_Inventory>();

		if(inventoryHelper.PremiumPack) return;
		admobManager.FinalizeBanners();
    }
    void Back_Pause()
    {
        // Saved so that OnResume can tell whether the game was in PLAYING when it was paused.
        preGameState = RHSMainManager.Instance.gameState;

        UIManager.OnPause();
        SetUIState(IN_GAME_UI_STATE.Pause);
    }

	void Back_Exit()
	{
		exitWindow.SetActive(true);
	}
	void OnResume()
	{
		// Resuming from PLAYING goes to the Count state rather than straight back to Playing.
		if(preGameState == GAME_STATE.PLAYING)
		{
			SetUIState(IN_GAME_UI_STATE.Count);
		}
		else
		{
			SetUIState(IN_GAME_UI_STATE.Playing);
		}
	}
}
