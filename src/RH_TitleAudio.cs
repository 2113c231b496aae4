/*
 * Sets the attached AudioSource's volume to the saved master volume at start, and stops playback
 * when OnTouch is called.
 */
using UnityEngine;

[AddComponentMenu("Melmemex/UI/Audio Auto Play")]
public class RH_TitleAudio : MonoBehaviour
{
    private AudioSource audioSource;
    public bool playOnce = true;

    void OnEnable()
    {
        // The cached source is only checked and logged here; the other methods use the audio
        // property.
        audioSource = this.gameObject.GetComponent<AudioSource>();
        if (audioSource == null)
        {
            Debug.Log("ERROR!!!! AudioSouce is NULL!!!");
        }
    }

    // Use this for initialization
    void Start()
    {
        InitAudio();
    }

    void InitAudio()
    {
        RHPlayerData playerData = new RHPlayerData();
        audio.volume = playerData.playerInformation.volumeSettingInfo.master;
        playerData = null;
        audio.playOnAwake = false;
    }

    public void OnTouch()
    {
        audio.Stop();
    }
}
