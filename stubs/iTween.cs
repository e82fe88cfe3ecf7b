// Stand-in for iTween, written from how Hero Tower's scripts call it. Not iTween's code.
// Each call adds a tween component to the object that really moves, scales, shakes or fades it over time
// (linear easing only), sends onupdate with the current value and oncomplete when done; keys are case-blind.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeOutQuad, easeInCubic, easeInCirc, easeOutCirc, easeInOutExpo }

	enum Kind { Move, MoveFrom, Scale, Value, Shake, Fade, Wait }

	Kind kind;
	Hashtable args;
	float delay, duration, elapsed;
	bool begun, done;
	Vector3 from, to;
	float fromValue, toValue;
	List<KeyValuePair<object, float>> alphas;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, args, Kind.Move); }
	public static void MoveFrom(GameObject target, Hashtable args) { Add(target, args, Kind.MoveFrom); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, args, Kind.Scale); }
	public static void ValueTo(GameObject target, Hashtable args) { Add(target, args, Kind.Value); }
	public static void ShakePosition(GameObject target, Hashtable args) { Add(target, args, Kind.Shake); }
	public static void FadeTo(GameObject target, Hashtable args) { Add(target, args, Kind.Fade); }

	public static GameObject CameraFadeAdd()
	{
		return GameObject.Find("iTween Camera Fade") ?? new GameObject("iTween Camera Fade");
	}
	/// <summary>
	/// Both camera fades only add a tween that changes nothing and sends oncomplete after its time,
	/// unlike iTween, which fades a full-screen texture.
	/// </summary>
	public static void CameraFadeFrom(float amount, float time) { Add(CameraFadeAdd(), Hash("amount", amount, "time", time), Kind.Wait); }
	public static void CameraFadeTo(Hashtable args) { Add(CameraFadeAdd(), args, Kind.Wait); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween>().ToList()) { tween.done = true; Destroy(tween); }
	}

	static void Add(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number(args, "delay", 0);
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	Vector3 Target(Vector3 current, string key)
	{
		if (args.ContainsKey(key)) return (Vector3)args[key];
		return new Vector3(Number(args, "x", current.x), Number(args, "y", current.y), Number(args, "z", current.z));
	}

	bool Local { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	Vector3 Position
	{
		get { return Local ? transform.localPosition : transform.position; }
		set { if (Local) transform.localPosition = value; else transform.position = value; }
	}

	void Begin()
	{
		switch (kind)
		{
			case Kind.Move: from = Position; to = Target(from, "position"); break;
			case Kind.MoveFrom: to = Position; from = Target(to, "position"); break;
			case Kind.Scale: from = transform.localScale; to = Target(from, "scale"); break;
			case Kind.Shake: from = Position; to = Target(Vector3.zero, "amount"); break;
			case Kind.Value: fromValue = Number(args, "from", 0); toValue = Number(args, "to", 0); break;
			case Kind.Fade:
				alphas = new List<KeyValuePair<object, float>>();
				foreach (Component c in Renderers(gameObject))
					alphas.Add(new KeyValuePair<object, float>(c, c is SpriteRenderer ? ((SpriteRenderer)c).color.a : ((tk2dBaseSprite)c).color.a));
				toValue = Number(args, "alpha", 0);
				break;
		}
		duration = Number(args, "time", 1);
		if (args.ContainsKey("speed")) duration = Vector3.Distance(from, to) / Number(args, "speed", 1);
	}

	static IEnumerable<Component> Renderers(GameObject root)
	{
		foreach (Transform t in Engine.Hierarchy(root.transform))
			foreach (Component c in t.gameObject.components)
				if (c is SpriteRenderer || c is tk2dBaseSprite) yield return c;
	}

	// Without a delay, the tween takes hold at once (a From tween jumps to its start).
	void Start()
	{
		if (delay > 0) return;
		begun = true;
		Begin();
		Apply(0);
	}

	void Update()
	{
		if (done) return;
		float dt = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"] ? Time.frame : Time.deltaTime;
		if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; }
		if (!begun) { begun = true; Begin(); }
		elapsed += dt;
		float p = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
		// Only pingpong loops here; a looptype of loop ends the tween as if no looptype were
		// given, unlike iTween, which restarts it.
		bool pingpong = args.ContainsKey("looptype") && args["looptype"].ToString().ToLowerInvariant() == "pingpong";
		if (pingpong)
		{
			float cycle = duration <= 0 ? 0 : elapsed / duration % 2;
			p = cycle < 1 ? cycle : 2 - cycle;
		}
		Apply(p);
		if (p < 1 || pingpong) return;
		done = true;
		Destroy(this);
		if (!args.ContainsKey("oncomplete")) return;
		GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (target == null) return;
		if (args.ContainsKey("oncompleteparams")) target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		else target.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
	}

	void Apply(float p)
	{
		switch (kind)
		{
			case Kind.Move:
			case Kind.MoveFrom: Position = Vector3.Lerp(from, to, p); break;
			case Kind.Scale: transform.localScale = Vector3.Lerp(from, to, p); break;
			case Kind.Shake:
				Position = p >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z)) * (1 - p);
				break;
			case Kind.Value:
				// onupdate always goes to the tween's own object; an onupdatetarget key is
				// ignored, unlike iTween, which sends to that target.
				if (args.ContainsKey("onupdate")) gameObject.SendMessage((string)args["onupdate"], fromValue + (toValue - fromValue) * p, SendMessageOptions.DontRequireReceiver);
				break;
			case Kind.Fade:
				foreach (KeyValuePair<object, float> a in alphas)
				{
					float alpha = a.Value + (toValue - a.Value) * p;
					SpriteRenderer sr = a.Key as SpriteRenderer;
					if (sr != null) sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, alpha);
					else { tk2dBaseSprite s = (tk2dBaseSprite)a.Key; s.color = new Color(s.color.r, s.color.g, s.color.b, alpha); }
				}
				break;
		}
	}
}
