/*
 * Routes story mode menu actions. Channel changes and episode picks update RHUI_ChannelSelect and
 * RHUI_Episode, refresh the on-air mark and stage buttons, and save the channel and episode
 * through RHUI_UIData. pushedChannel and pushedEP remember the last pair applied, so picking the
 * same episode again does nothing. The stage popup methods only set RHUI_StageInfo.CurrentStage.
 */
using UnityEngine;

public class RHUI_StroyModeHandler : MonoBehaviour
{
    public RHUI_ChannelSelect channel;
    public RHUI_Episode episode;
    public RHUI_OnAir onAir;
    public RHUI_StageButton stageButtonControl;
    public RHUI_StageSelectPopup stagePopup;
    public RHUI_EntrancePopHandler entrancePopHandler;
    private USER_SELCTED_CHARCTER pushedChannel = USER_SELCTED_CHARCTER.Default;
    private EPISODE_STATE pushedEP = EPISODE_STATE.Default;

    private enum STORY_POPUP
    {
        Stage = 0,
    }

    void GoNextChannel()
    {
        OpenChannel( CHANNEL_BUTTON.Next );
    }

    void GoPrevChannel()
    {
        OpenChannel( CHANNEL_BUTTON.Prev );
    }

    void GoEpisode1()
    {
        OpenEpisode( EPISODE_STATE.Episode1 );
    }

    void GoEpisode2()
    {
        OpenEpisode( EPISODE_STATE.Episode2 );
    }

    void GoEpisode3()
    {
        OpenEpisode( EPISODE_STATE.Episode3 );
    }

    void OpenStagePopup1()
    {
        RHUI_StageInfo.CurrentStage = STAGE_STATE.Stage1;
    }

    void OpenStagePopup2()
    {
        RHUI_StageInfo.CurrentStage = STAGE_STATE.Stage2;
    }

    void OpenStagePopup3()
    {
        RHUI_StageInfo.CurrentStage = STAGE_STATE.Stage3;
    }

    void OpenStagePopup4()
    {
        RHUI_StageInfo.CurrentStage = STAGE_STATE.Stage4;
    }

    void OpenStagePopup5()
    {
        RHUI_StageInfo.CurrentStage = STAGE_STATE.Stage5;
    }

    public void InitState(USER_SELCTED_CHARCTER channel, EPISODE_STATE ep)
    {
        // this. is needed because the parameter named channel hides the field.
        this.channel.InitState( channel );
        episode.InitState( ep );

        pushedChannel = channel;
        pushedEP = ep;
    }

    public void OpenStoryMode()
    {
        channel.ActiveChannel();
        // Uses CHANNEL_BUTTON.Default to show the stored state without a next or previous step.
        episode.ActiveEpisode( RHUI_ChannelInfo.CurrentChannel, CHANNEL_BUTTON.Default );
    }

    public void SaveStoryModeState()
    {
        RHUI_UIData.Instance.SaveStoryMode( RHUI_ChannelInfo.CurrentChannel, RHUI_Episode.curEpState );
    }

    void OpenChannel(CHANNEL_BUTTON button)
    {
        bool isChannelUnlocked = true;
        if(isChannelUnlocked)
        {
            channel.SetChannelState( button );
            channel.ActiveChannel();
            episode.SetEpisodeState( button, channel );
            episode.ActiveEpisode( RHUI_ChannelInfo.CurrentChannel, button );
            // Channel changes play the on-air entrance animation, while episode changes use only
            // the idle one.
            onAir.ActiveMarkWithEntrance( RHUI_Episode.curEpState );
            // Recorded after activation so that OpenEpisode can skip a repeat of the current
            // channel and episode.
            pushedChannel = RHUI_ChannelInfo.CurrentChannel;
            pushedEP = RHUI_Episode.curEpState;
            stageButtonControl.OpenButton();
            SaveStoryModeState();
        }
    }

    void OpenEpisode(EPISODE_STATE targetState)
    {
        // Skipped when the same episode of the same channel is picked again, so nothing is
        // reactivated or saved again.
        if( pushedChannel == RHUI_ChannelInfo.CurrentChannel
            && targetState == pushedEP )
        {
            return;
        }

        pushedChannel = RHUI_ChannelInfo.CurrentChannel;
        pushedEP = targetState;
        episode.SetEpisodeState( targetState, channel );
        episode.ActiveEpisode( RHUI_ChannelInfo.CurrentChannel, CHANNEL_BUTTON.Default );
        onAir.ActiveMarkWidhIdle( targetState );
        stageButtonControl.OpenButton();
        SaveStoryModeState();
    }
}
