/*
 * Runs the title screen. Start plays the intro animation with its audio, waits for it to end, then
 * shows the idle loop and the start button. The outro button calls OnOutroClicked, which plays the
 * outro with touch blocked and only then loads the lobby; the credit path loads at once. Escape
 * asks the quit question through the popup manager.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Guarantees the AudioSource that the audio property uses throughout.
/// </summary>
[RequireComponent( typeof(AudioSource) )]
public class RHUI_Title : MonoBehaviour
{
    private enum GOTO_SCENE
    {
        Lobby,
        Credit,
    }

    public GameObject introObject = null;   // Intro Animation 을 담고 있는 Object
    public GameObject idleObject = null;    // Title Idle Animation
    public GameObject outroObject = null;   // Ourtro Animation 을 담고 있는 Object
    public GameObject gameStartButton;
    public GameObject touchBlock;

    public UIButtonMessage outroButton;     // Title Outro 시 Button Animation 연출

    public AudioClip introAudioClip = null;
    public AudioClip outroAudioClip = null;
    public GameObject exitPopup;
    public AudioClip audioClip;

    IEnumerator Start()
    {
        InitGameCenter();
        // Everything starts hidden so the intro shows first; audio and button wiring are set
        // before the intro audio plays.
        DisableAllObj();
        InitAudio();
        InitButtons();

        audio.clip = introAudioClip;

        introObject.SetActive(true);
        introObject.animation.Play();
        audio.Play();


        // Polls once per frame; the idle loop and start button appear only after the intro
        // animation stops.
        while (introObject.animation.isPlaying == true)
        {
            yield return null;
        }

        idleObject.SetActive(true);
        gameStartButton.SetActive(true);
        idleObject.animation.Play();
    }

    void InitGameCenter()
    {
    }

    void DisableAllObj()
    {
        introObject.SetActive(false);
        idleObject.SetActive(false);
        outroObject.SetActive(false);
    }

    void InitButtons()
    {
        // Whatever the scene had configured, the button now sends OnOutroClicked to this object.
        outroButton.target = this.gameObject;
        outroButton.functionName = "OnOutroClicked";
    }



    void InitAudio()
    {
        RHPlayerData playerData = new RHPlayerData();
        // The master volume is read from a newly created player data object.
        audio.volume = playerData.playerInformation.volumeSettingInfo.master;
        playerData = null;
        audio.playOnAwake = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)
            && RHSMainManager.Instance.popupWindowMananger.IsEnableToProcessPopup == true)
        {
            Melmemex.UI.PopupWindowContentsInfo info = new Melmemex.UI.PopupWindowContentsInfo();
            info.message = RHSMainManager.Instance.dataManager.stringHandler.GetQuestionMessage(QUESTION_MESSAGE_TYPE.quitPlay); 
            info.callBackFunc = OnExitWindowCLosed;
            
            RHSMainManager.Instance.popupWindowMananger.Enqueue(info,Melmemex.UI.PopupWindowQueueType.Immediatly);
        }

    }

    void OnExitWindowCLosed(Melmemex.UI.PopupWindowResult result)
    {
      if(result == Melmemex.UI.PopupWindowResult.Ok)
      {
        Application.Quit();
      }
    }

    IEnumerator GoToScene(GOTO_SCENE sceneEnum)
    {
        switch (sceneEnum)
        {
            case GOTO_SCENE.Lobby:
                yield return StartCoroutine(PlayOutroAndWait());
                Application.LoadLevel ("Lobby_Renewal");
                break;
            case GOTO_SCENE.Credit:
              {
                Application.LoadLevel("Credit");
              }
                break;
        }
    }

    IEnumerator PlayOutroAndWait()
    {
        // touchBlock is turned on and never off here. Looping is cleared so the outro clip plays
        // once while the animation is awaited.
        touchBlock.SetActive(true);
        outroObject.SetActive(true);
        AudioSource source = this.gameObject.GetComponent<AudioSource>();
        if (source != null)
        {
            source.loop = false;
        }

        audio.clip = outroAudioClip;
        audio.Play();

        outroObject.animation.Play();

        while (outroObject.animation.isPlaying == true)
        {
            yield return null;
        }
    }

    void SetOutroAnimation(Animation anim)
    {
        // Makes the first state named Button_outro_title the default clip and plays it; if no
        // state has that name, nothing plays.
        foreach (AnimationState state in anim)
        {
            if (state.name == "Button_outro_title")
            {
                anim.clip = state.clip;
                anim.Play();
                break;
            }
        }

    }



    public void OnOutroClicked()
    {
        StartCoroutine(GoToScene(GOTO_SCENE.Lobby));
    }

    public void OnCreditClicked()
    {
        StartCoroutine(GoToScene(GOTO_SCENE.Credit));
    }

    public void OnSocialGameService()
    {

    }

}
