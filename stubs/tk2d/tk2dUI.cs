// Stand-in for the 2D Toolkit's UI and animation parts (tk2dUIItem, tk2dUIScrollableArea, tk2dUIAudioManager,
// tk2dSpriteAnimator and its clips), written from how Hero Tower's scripts call them. Not tk2d's code.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public event Action OnUp;

	// The host's click: reaches the item only while its object is active and its Collider, where it has one, is on.
	// A handler's exception is reported, as Unity logs it, and the program goes on.
	public bool Click()
	{
		Collider collider = GetComponent<Collider>();
		if (!gameObject.activeInHierarchy || (collider != null && !collider.enabled)) return false;
		try
		{
			if (OnUp != null) OnUp();
			if (OnClick != null) OnClick();
		}
		catch (Exception e) { Engine.Report(e); }
		return true;
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float Value;
}

public class tk2dUIAudioManager
{
	static tk2dUIAudioManager instance;
	public static tk2dUIAudioManager Instance
	{
		get { return instance ?? (instance = new tk2dUIAudioManager()); }
	}

	public void Play(AudioClip clip) { Console.WriteLine("Sound: " + (clip == null ? "(none)" : clip.name)); }
}

public class tk2dSpriteAnimationFrame
{
	public bool triggerEvent;
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }
	public string name;
	public float fps = 15;
	public WrapMode wrapMode = WrapMode.Once;
	public tk2dSpriteAnimationFrame[] frames;

	// Host data: a clip of a number of frames, some of them raising the animator's event.
	public tk2dSpriteAnimationClip(string name, int frameCount, WrapMode wrapMode, params int[] eventFrames)
	{
		this.name = name;
		this.wrapMode = wrapMode;
		frames = new tk2dSpriteAnimationFrame[frameCount];
		for (int i = 0; i < frameCount; i++) frames[i] = new tk2dSpriteAnimationFrame { triggerEvent = Array.IndexOf(eventFrames, i) >= 0 };
	}

	public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[Math.Min(frame, frames.Length - 1)]; }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	public tk2dSpriteAnimationClip DefaultClip;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	tk2dSpriteAnimationClip playing;
	float frame;

	void Start()
	{
		if (DefaultClip != null && playing == null) Play(DefaultClip);
	}

	public void Play(string name)
	{
		foreach (tk2dSpriteAnimationClip clip in clips) if (clip.name == name) Play(clip);
	}

	void Play(tk2dSpriteAnimationClip clip)
	{
		playing = clip;
		frame = -1e-4f;
	}

	public void Stop() { playing = null; }

	void Update()
	{
		tk2dSpriteAnimationClip clip = playing;
		if (clip == null) return;
		float from = frame;
		frame += Time.deltaTime * clip.fps;
		for (int i = 0; i < clip.frames.Length && playing == clip; i++)
			if (clip.frames[i].triggerEvent && i > from && i <= frame && AnimationEventTriggered != null) AnimationEventTriggered(this, clip, i);
		if (playing != clip || frame < clip.frames.Length) return;
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop) { frame -= clip.frames.Length; return; }
		playing = null;
		if (AnimationCompleted != null) AnimationCompleted(this, clip);
	}
}
