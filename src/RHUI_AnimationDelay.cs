/*
 * Holds an object's legacy animations frozen on their first frame for a set delay each time it is
 * enabled. It then plays them from the start at normal speed and raises isAnimationStart.
 */
using UnityEngine;
using System.Collections;

public class RHUI_AnimationDelay : MonoBehaviour
{
    #region Variables

    public float delay;
    [HideInInspector]
    public bool isAnimationStart = false;

    #endregion

    void OnEnable()
    {
        if (!animation.enabled)
        {
            animation.enabled = true;
        }

        this.StartCoroutine("DelayAnimation");
    }

    IEnumerator DelayAnimation()
    {
        SetAnimationState(0f, 0f);
        gameObject.animation.Play();

        // delay is measured in seconds of scaled game time, so a zero time scale keeps the
        // animations frozen.
        yield return new WaitForSeconds(delay);

        SetAnimationState(0f, 1f);
        gameObject.animation.Play();

        isAnimationStart = true;
    }



    void SetAnimationState(float time, float speed)
    {
        foreach (AnimationState state in animation)
        {
            state.time = time;
            state.speed = speed;
        }
    }
}
