// Stand-in for uSequencer's USSequencer: plays over Duration in simulated (scaled) time, firing the USEventBase components below it by FireTime, then raises PlaybackFinished.
using System.Linq;
using UnityEngine;

public class USSequencer : MonoBehaviour
{
    public delegate void PlaybackDelegate();

    public event PlaybackDelegate PlaybackStarted;
    public event PlaybackDelegate PlaybackStopped;
    public event PlaybackDelegate PlaybackPaused;
    public event PlaybackDelegate PlaybackFinished;

    public float Duration = 10f;
    public float PlaybackRate = 1f;

    float runningTime;
    bool playing;

    public void Play()
    {
        playing = true;
        Raise(PlaybackStarted);
    }

    public void Pause()
    {
        playing = false;
        Raise(PlaybackPaused);
    }

    public void Stop()
    {
        playing = false;
        SetPlaybackTime(0f);
        Raise(PlaybackStopped);
    }

    // Events at or after the new time fire again when it is reached; earlier ones not yet fired fire on the next step.
    public void SetPlaybackTime(float time)
    {
        runningTime = time;
        foreach (USEventBase e in GetComponentsInChildren<USEventBase>())
        {
            if (e.FireTime >= time)
            {
                e.fired = false;
            }
        }
    }

    void Update()
    {
        if (!playing)
        {
            return;
        }
        runningTime = Mathf.Min(runningTime + Time.deltaTime * PlaybackRate, Duration);
        foreach (USEventBase e in GetComponentsInChildren<USEventBase>().OrderBy(e => e.FireTime))
        {
            if (e.FireTime > runningTime)
            {
                break;
            }
            if (!e.fired)
            {
                e.fired = true;
                e.FireEvent();
            }
            if (e.Duration > 0f && runningTime - e.FireTime <= e.Duration)
            {
                e.ProcessEvent(runningTime - e.FireTime);
            }
            if (!playing)
            {
                return;
            }
        }
        if (runningTime >= Duration)
        {
            playing = false;
            SetPlaybackTime(0f);
            Raise(PlaybackFinished);
        }
    }

    static void Raise(PlaybackDelegate handler)
    {
        if (handler != null)
        {
            handler();
        }
    }
}
