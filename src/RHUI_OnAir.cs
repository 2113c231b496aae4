/*
 * Shows an on-air or off-air mark based on whether the data manager reports enabled the stage ID
 * built from the current channel and the given episode. ActiveMarkWidhIdle picks the state,
 * records the previous and current states, switches the two mark objects, and starts or freezes
 * the idle animation. ActiveMarkWithEntrance adds the entrance animation on top.
 */
using UnityEngine;

public class RHUI_OnAir : MonoBehaviour
{
    public Animation entranceAnim = null;
    public Animation idleAnim = null;
    public GameObject[] switchObjectList;

    ONAIR_STATE curOnAirState = ONAIR_STATE.OnAir;
    ONAIR_STATE prevOnAirState = ONAIR_STATE.OnAir;

    public ONAIR_STATE CurOnAirState { get{ return curOnAirState;} private set{curOnAirState = value;} }
    public ONAIR_STATE PrevOnAirState { get{ return prevOnAirState;} private set{prevOnAirState = value;} }

    public void ActiveMarkWithEntrance( EPISODE_STATE epState )
    {
        ONAIR_STATE activatedState = ActiveMarkWidhIdle( epState );
        if( activatedState == ONAIR_STATE.OffAir)
        {
            // Off air: freezes the entrance animation at time 0.
            AnimtaionCotrol( entranceAnim, 0.0f, 0.0f);
        }
        else if( activatedState == ONAIR_STATE.OnAir )
        {
            // Turns the entrance object off and back on so that its enable-time behaviour runs
            // again.
            entranceAnim.gameObject.SetActive( false );
            entranceAnim.gameObject.SetActive( true );
        }
    }

    public ONAIR_STATE ActiveMarkWidhIdle(EPISODE_STATE epState)
    {
        StageID curStageID = RHUtil.Data.RHData.GetID( (int)RHUI_ChannelInfo.CurrentChannel + 1, (int)epState + 1, 1 );
        bool isAllStageEnable = RHSMainManager.Instance.dataManager.GetEnableStage( curStageID );

        ONAIR_STATE nextOnAirState;
        if(isAllStageEnable)
        {
            nextOnAirState = ONAIR_STATE.OnAir ;
        }
        else
        {
            nextOnAirState = ONAIR_STATE.OffAir;
        }

        SetMarkState( nextOnAirState );
        SwitchOnAirMark( nextOnAirState );

        if( curOnAirState == ONAIR_STATE.OffAir )
        {
            AnimtaionCotrol( idleAnim, 0.0f, 0.0f);
        }
        else if(curOnAirState == ONAIR_STATE.OnAir)
        {
            // Speed 0 holds the idle animation at time 0, while speed 1 plays it normally.
            AnimtaionCotrol( idleAnim, 0.0f, 1.0f);
        }

        return nextOnAirState;
    }

    private void SetMarkState( ONAIR_STATE state )
    {
        PrevOnAirState = CurOnAirState;
        CurOnAirState = state;
    }

    private void SwitchOnAirMark( ONAIR_STATE state )
    {
        if(state == ONAIR_STATE.OffAir)
        {
            // Index 0 is the off-air mark and index 1 the on-air mark, so the list needs at least
            // two entries.
            switchObjectList[0].SetActive( true );
            switchObjectList[1].SetActive( false );
        }
        else if(state == ONAIR_STATE.OnAir)
        {
            switchObjectList[0].SetActive( false );
            switchObjectList[1].SetActive( true );
        }
    }

    private void AnimtaionCotrol(Animation anim, float time, float speed)
    {
        // Applies the same time and speed to every clip state of the Animation.
        foreach( AnimationState animState in anim)
        {
            animState.time = time;
            animState.speed = speed;
        }
    }
}
