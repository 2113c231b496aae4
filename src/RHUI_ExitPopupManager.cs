/*
 * Holds the static open/closed flag that popup scripts set, so every script shares one value
 * without needing a reference.
 */
using UnityEngine;

public class RHUI_ExitPopupManager : MonoBehaviour {
    public enum PopupState
    {
        CLOSE,
        OPEN,
    }

    #region Variables
    public RHUI_UIManager uiManager;
    public GameObject gameFinishPopup;
    public AudioClip audioClip;
    public static PopupState state = PopupState.CLOSE;
    #endregion

    void Update()
    {        
    }
}
