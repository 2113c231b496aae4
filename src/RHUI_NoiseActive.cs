/*
 * When enabled, waits until animDelay reports that its animation has started and this object's
 * legacy animation has stopped playing, then deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class RHUI_NoiseActive : MonoBehaviour
{
    public float offTime;
    public RHUI_AnimationDelay animDelay = null;

    private void OnEnable()
    {
        StartCoroutine( "AnimationOff" );
    }

    IEnumerator AnimationOff()
    {
        while(animDelay.isAnimationStart == false )
        {
            yield return null;
        }

        while( animation.isPlaying )
        {
            yield return null;
        }

        gameObject.SetActive( false );
        // Cleared so that the next enable waits for a fresh start.
        animDelay.isAnimationStart = false;
    }
}
