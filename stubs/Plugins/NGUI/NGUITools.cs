// Stand-in for NGUI 2.x NGUITools and Localization: plain; sounds play through one AudioSource on a "NGUI Sound" object.
using UnityEngine;

public static class NGUITools
{
    static AudioSource mSource;

    public static AudioSource PlaySound(AudioClip clip)
    {
        return PlaySound(clip, 1f, 1f);
    }

    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        if (clip == null || volume <= 0.01f)
        {
            return null;
        }
        if (mSource == null)
        {
            mSource = new GameObject("NGUI Sound").AddComponent<AudioSource>();
        }
        mSource.pitch = pitch;
        mSource.PlayOneShot(clip, volume);
        return mSource;
    }

    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}

public class Localization : MonoBehaviour
{
    static Localization mInstance;

    public TextAsset[] languages;
    [SerializeField] string mLanguage;

    public static Localization instance
    {
        get { return mInstance; }
    }

    public string currentLanguage
    {
        get { return mLanguage; }
        // Setting only stores the name here; NGUI's Localization also loads that language's text
        // and relocalizes the UI.
        set { mLanguage = value; }
    }

    void Awake()
    {
        mInstance = this;
    }
}
