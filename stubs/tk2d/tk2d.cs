// Stand-in for 2D Toolkit (tk2d): sprites keep their sprite names; the animator plays clips over
// simulated time. A clip that no library defines plays as a blank clip of BlankFrames frames at
// BlankFps, with an event on every frame, and completes at its end.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public string spriteName = "";
    public Color color = Color.white;
    /// <summary>
    /// SetSprite only stores the name and always returns true in this stub, whereas 2D Toolkit
    /// looks the name up in the collection and returns false when it is not there.
    /// </summary>
    public bool SetSprite(string name) { spriteName = name; return true; }
}

public class tk2dSprite : tk2dBaseSprite { }

[System.Serializable]
public class tk2dSpriteAnimationFrame
{
    public bool triggerEvent;
}

[System.Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }
    public string name;
    public tk2dSpriteAnimationFrame[] frames;
    public float fps = 12f;
    public WrapMode wrapMode = WrapMode.Once;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        foreach (var c in clips) if (c.name == name) return c;
        return null;
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public const int BlankFrames = 12;
    public const float BlankFps = 24f;

    public tk2dSpriteAnimation Library;
    public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
    public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    tk2dSpriteAnimationClip current;
    float clock;
    int frame = -1;
    bool playing;

    public bool Playing { get { return playing; } }
    public bool IsPlaying(string name) { return playing && current != null && current.name == name; }
    public tk2dSpriteAnimationClip CurrentClip { get { return current; } }
    public int CurrentFrame { get { return frame; } }

    tk2dSpriteAnimationClip Clip(string name)
    {
        tk2dSpriteAnimationClip c = Library == null ? null : Library.GetClipByName(name);
        if (c != null) return c;
        var frames = new tk2dSpriteAnimationFrame[BlankFrames];
        for (int i = 0; i < frames.Length; i++) frames[i] = new tk2dSpriteAnimationFrame { triggerEvent = true };
        return new tk2dSpriteAnimationClip { name = name, frames = frames, fps = BlankFps };
    }

    public void Play(string name) { PlayFromFrame(name, 0); }
    public void Play(tk2dSpriteAnimationClip clip) { Begin(clip, 0); }
    public void PlayFromFrame(string name, int start) { Begin(Clip(name), start); }
    public void PlayFromFrame(tk2dSpriteAnimationClip clip, int start) { Begin(clip, start); }

    // Frames (and their events) are shown from the next update on.
    void Begin(tk2dSpriteAnimationClip clip, int start)
    {
        current = clip;
        playing = true;
        clock = start / clip.fps;
        frame = start - 1;
        plays++;
    }
    int plays;

    public void Stop() { playing = false; }

    void Update()
    {
        if (!playing) return;
        clock += Time.deltaTime;
        Advance();
    }

    void Advance()
    {
        var clip = current;
        int play = plays;
        int target = (int)(clock * clip.fps + 1e-4f);
        int count = clip.frames.Length;
        while (playing && play == plays && frame < target)
        {
            frame++;
            if (frame >= count)
            {
                // Only Loop wraps here: LoopSection, PingPong and RandomLoop end and complete like
                // Once in this stub, while 2D Toolkit keeps them playing.
                if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
                {
                    clock -= count / clip.fps;
                    target -= count;
                    frame = 0;
                }
                else
                {
                    frame = count - 1;
                    playing = false;
                    AnimationCompleted?.Invoke(this, clip);
                    return;
                }
            }
            if (clip.frames[frame].triggerEvent) AnimationEventTriggered?.Invoke(this, clip, frame);
        }
    }
}
