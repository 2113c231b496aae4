/*
 * Plays clip through the attached AudioSource when OnStageClear is called or sent.
 */
using UnityEngine;

public class RHClear : MonoBehaviour
{
    public AudioClip clip;

    public void OnStageClear()
    {
        audio.clip = clip;
        audio.Play();
    }
}
