// Stand-in for 2D Toolkit: sprites that keep their sprite name, colour and sorting order, and animators that play
// clips from their library frame by frame, raising AnimationEventTriggered on frames that carry an eventInfo.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public string spriteName = "";
	public Color color = Color.white;
	public int SortingOrder;
	public int spriteId;

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimationFrame
{
	public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }
	public string name;
	public float fps = 10f;
	public WrapMode wrapMode = WrapMode.Loop;
	public tk2dSpriteAnimationFrame[] frames = { new tk2dSpriteAnimationFrame() };
}

/// <summary>A clip library, as the tk2dSpriteAnimation asset the scene hands to the animators.</summary>
public class tk2dSpriteAnimation
{
	public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
	public tk2dSpriteAnimationClip GetClipByName(string name) { return clips.Find(c => c.name == name); }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library = new tk2dSpriteAnimation();
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	tk2dSpriteAnimationClip current;
	bool playing;
	float clipTime;
	int lastFrame = -1;

	public tk2dSpriteAnimationClip CurrentClip { get { return current; } }
	public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }

	/// <summary>A name missing from the library plays as a blank one-frame clip.</summary>
	public void Play(string name)
	{
		current = Library.GetClipByName(name) ?? new tk2dSpriteAnimationClip { name = name };
		playing = true;
		clipTime = 0f;
		lastFrame = -1;
	}

	public bool IsPlaying(string name) { return playing && current != null && current.name == name; }
	public void Stop() { playing = false; }
	public void StopAndResetFrame() { playing = false; clipTime = 0f; lastFrame = -1; }

	void Update()
	{
		if (!playing) return;
		tk2dSpriteAnimationClip clip = current;
		clipTime += Time.deltaTime;
		int n = clip.frames.Length;
		int target = (int)(clipTime * clip.fps);
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && target >= n) target = n - 1;
		while (lastFrame < target && playing && current == clip)
		{
			lastFrame++;
			int f = lastFrame % n;
			if (!string.IsNullOrEmpty(clip.frames[f].eventInfo) && AnimationEventTriggered != null) AnimationEventTriggered(this, clip, f);
		}
		if (current == clip && clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && lastFrame >= n - 1) playing = false;
	}
}
