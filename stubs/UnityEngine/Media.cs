// Stand-in for Unity 4's Animator, SpriteRenderer, Sprite, AudioSource and AudioClip. Not Unity's code.
// The Animator plays clips that the host gives it as data: a bool parameter's clip loops while it is true,
// a trigger's clip plays once, and each clip's events (time, method) are sent to the Animator's object.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		sealed class Clip { public float length; public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>(); }

		Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
		string current;
		bool looping, triggered;
		float time;
		public float speed = 1;

		// Host data: the clip that a parameter plays ("" for the default state), its length and its events
		// as time, method, time, method...
		public void AddClip(string parameter, float length, params object[] events)
		{
			Clip clip = new Clip { length = length };
			for (int i = 0; i + 1 < events.Length; i += 2)
				clip.events.Add(new KeyValuePair<float, string>(System.Convert.ToSingle(events[i]), (string)events[i + 1]));
			clips[parameter] = clip;
		}

		// A trigger's clip, once started, is not left again (a state with no way out, such as dying).
		public void SetBool(string name, bool value)
		{
			if (triggered) return;
			if (value && current != name) Play(name, true);
			else if (!value && current == name) current = null;
		}

		public void SetTrigger(string name)
		{
			if (!clips.ContainsKey(name)) return;
			triggered = true;
			Play(name, false);
		}

		void Play(string name, bool loop)
		{
			if (!clips.ContainsKey(name)) return;
			current = name;
			looping = loop;
			time = -1e-4f;
		}

		void Update()
		{
			if (current == null && !triggered) Play("", true);
			if (current == null) return;
			Clip clip = clips[current];
			float from = time;
			time += Time.deltaTime * speed;
			while (current != null)
			{
				string playing = current;
				foreach (KeyValuePair<float, string> e in clip.events)
					if (e.Key > from && e.Key <= time) gameObject.SendMessage(e.Value, SendMessageOptions.DontRequireReceiver);
				if (current != playing || time < clip.length || destroyed) return;
				if (!looping) { current = null; return; }
				time -= clip.length;
				from = -1e-4f;
			}
		}
	}

	public sealed class Sprite : Object { }

	public sealed class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public string sortingLayerName = "Default";
	}

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public bool mute;
	}
}
