// Stand-in for iTween: MoveTo/MoveBy/RotateTo/ValueTo run over (scaled) time with delay and ease, and send
// onupdate/oncomplete by name. One tween of a kind runs on an object at a time; a new one replaces it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack }

	string kind;
	Hashtable args;
	float delay, duration, elapsed;
	EaseType ease;
	bool pingPong, isLocal;
	Vector3 start, end;
	object fromValue, toValue;
	bool begun;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "moveby", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		t.pingPong = "pingPong".Equals(args["looptype"]);
		t.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
	}

	/// <summary>As iTween's conflict check: a new tween replaces the older one of its kind when it starts.</summary>
	void Start()
	{
		foreach (iTween old in gameObject.GetComponents<iTween>()) if (old != this && old.kind == kind && old.order < order) Destroy(old);
	}

	static int counter;
	readonly int order = ++counter;

	Vector3 Current() { return kind == "rotate" ? transform.localRotation.eulerAngles : isLocal ? transform.localPosition : transform.position; }

	void Begin()
	{
		begun = true;
		start = Current();
		if (kind == "value") { fromValue = args["from"]; toValue = args["to"]; }
		else if (kind == "moveby")
		{
			end = start + new Vector3(Get("x"), Get("y"), Get("z"));
		}
		else
		{
			Vector3 p = (Vector3)args[kind == "rotate" ? "rotation" : "position"];
			end = p;
		}
	}

	float Get(string axis) { return args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : 0f; }

	static float Ease(EaseType e, float t)
	{
		if (e == EaseType.easeInBack) { const float s = 1.70158f; return t * t * ((s + 1) * t - s); }
		return t;
	}

	void Update()
	{
		if (delay > 0f) { delay -= Time.deltaTime; return; }
		if (!begun) Begin();
		elapsed += Time.deltaTime;
		float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
		Apply(Ease(ease, t));
		if (t < 1f) return;
		if (pingPong)
		{
			elapsed = 0f;
			object f = fromValue; fromValue = toValue; toValue = f;
			return;
		}
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject to = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			to.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}

	void Apply(float f)
	{
		if (kind == "value")
		{
			object v = fromValue is Color a ? Color.Lerp(a, (Color)toValue, f) : (object)(Convert.ToSingle(fromValue) + (Convert.ToSingle(toValue) - Convert.ToSingle(fromValue)) * f);
			if (args.ContainsKey("onupdate")) gameObject.SendMessage((string)args["onupdate"], v);
			return;
		}
		Vector3 p = Vector3.Lerp(start, end, f);
		if (kind == "rotate") transform.localRotation = Quaternion.Euler(p);
		else if (kind == "moveby") transform.position = p;
		else if (isLocal) transform.localPosition = p;
		else transform.position = p;
	}
}
