/*
 * Plays audioClip through NGUITools at full volume and normal pitch.
 */
using UnityEngine;

public class RHUI_InGamePauseButtonSound : MonoBehaviour
{
    public AudioClip audioClip;

    public void Play()
    {
        NGUITools.PlaySound(audioClip, 1f, 1f);
    }
}
