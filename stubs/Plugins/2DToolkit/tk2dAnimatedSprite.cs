// Working replacement of the 2D Toolkit plug-in's animated sprite: plays named clips frame by frame for their length and then calls animationCompleteDelegate.
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
    public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

    /// <summary>A clip of the level's animation library: frames shown one after the other at fps.</summary>
    [System.Serializable]
    public class Clip
    {
        public string name;
        public int frames = 1;
        public float fps = 30f;
        public bool loop;
        /// <summary>Sprite id of the first frame; the following frames use the next ids.</summary>
        public int firstSpriteId;
    }

    public Clip[] clips = new Clip[0];
    /// <summary>The default clip, played by Play().</summary>
    public int clipId;
    public AnimationCompleteDelegate animationCompleteDelegate;

    private int currentClip = -1;
    private float clipTime;
    private bool playing;
    private int currentFrame;

    /// <summary>Length in seconds of the current clip (the default clip when none is playing).</summary>
    public float ClipTimeSeconds
    {
        get
        {
            Clip c = ClipAt(currentClip >= 0 ? currentClip : clipId);
            return c == null || c.fps <= 0f ? 0f : c.frames / c.fps;
        }
    }

    public int GetClipIdByName(string name)
    {
        for (int i = 0; i < clips.Length; i++)
            if (clips[i].name == name) return i;
        return -1;
    }

    public void Play() { Play(clipId); }

    public void Play(string name)
    {
        int id = GetClipIdByName(name);
        if (id < 0) Debug.LogError("tk2dAnimatedSprite: no clip named " + name + " in " + gameObject.name);
        else Play(id);
    }

    public void Play(int id)
    {
        if (ClipAt(id) == null) return;
        currentClip = id;
        clipTime = 0f;
        playing = true;
        SetFrame(0);
    }

    public void Stop() { playing = false; }

    public bool isPlaying() { return playing; }

    public void SetFrame(int frame)
    {
        Clip c = ClipAt(currentClip >= 0 ? currentClip : clipId);
        if (c == null) return;
        currentFrame = Mathf.Clamp(frame, 0, c.frames - 1);
        if (c.fps > 0f) clipTime = currentFrame / c.fps;
        spriteId = c.firstSpriteId + currentFrame;
    }

    private Clip ClipAt(int id) { return id >= 0 && id < clips.Length ? clips[id] : null; }

    private void Update()
    {
        if (!playing) return;
        Clip c = ClipAt(currentClip);
        clipTime += Time.deltaTime;
        float length = ClipTimeSeconds;
        if (c.loop)
        {
            if (length > 0f) clipTime %= length;
        }
        else if (clipTime >= length)
        {
            playing = false;
            SetFrame(c.frames - 1);
            if (animationCompleteDelegate != null) animationCompleteDelegate(this, currentClip);
            return;
        }
        int frame = (int)(clipTime * c.fps);
        currentFrame = Mathf.Clamp(frame, 0, c.frames - 1);
        spriteId = c.firstSpriteId + currentFrame;
    }
}
