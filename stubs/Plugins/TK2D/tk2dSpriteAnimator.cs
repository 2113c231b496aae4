// Stand-in for 2D Toolkit's tk2dSpriteAnimator, tk2dSpriteAnimationClip, tk2dAnimatedSprite: a clip plays for frameCount / fps seconds of simulated time, then raises AnimationCompleted; nothing is drawn.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationClip
{
    public string name = "";
    public int frameCount = 1;
    public float fps = 30f;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip DefaultClip = new tk2dSpriteAnimationClip();
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    float clipTime;
    bool playing;

    public void SetFrame(int frame)
    {
        clipTime = frame / DefaultClip.fps;
    }

    public void Play()
    {
        PlayFrom(0f);
    }

    public void PlayFrom(float clipStartTime)
    {
        clipTime = clipStartTime;
        playing = true;
    }

    public void Stop()
    {
        playing = false;
    }

    void Update()
    {
        if (!playing)
        {
            return;
        }
        clipTime += Time.deltaTime;
        // Every clip ends here and stops; 2D Toolkit loops clips with a looping wrap mode and
        // raises AnimationCompleted only for clips that end.
        if (clipTime >= DefaultClip.frameCount / DefaultClip.fps)
        {
            playing = false;
            if (AnimationCompleted != null)
            {
                AnimationCompleted(this, DefaultClip);
            }
        }
    }
}

public class tk2dAnimatedSprite : tk2dSpriteAnimator
{
}
