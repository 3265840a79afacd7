// Stand-in for NGUI: widgets that keep what is set (label text, sprite name, colour, width, fill, slider value),
// tweens that run each frame and call their onFinished EventDelegates, and UIEventListener for taps.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour { }

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
}

public class UILabel : UIWidget
{
	public string text = "";
	/// <summary>No font is rendered: a fixed advance per character.</summary>
	public Vector2 printedSize { get { return new Vector2(text.Length * 20f, 30f); } }
}

public class UIBasicSprite : UIWidget
{
	float fill = 1f;
	/// <summary>Clamped to 0..1, as NGUI does.</summary>
	public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	public string spriteName = "";
}

public class UIWidgetContainer : MonoBehaviour { }

public class UIProgressBar : UIWidgetContainer
{
	float current;
	/// <summary>Clamped to 0..1, as NGUI does.</summary>
	public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

public class UISpriteAnimation : MonoBehaviour
{
	public void Play() { }
	public void Pause() { }
	public void ResetToBeginning() { }
}

public class EventDelegate
{
	public readonly MonoBehaviour target;
	public readonly string methodName;
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	/// <summary>Calls the method by name; a method with one parameter gets null.</summary>
	public void Execute() { if (target != null) Engine.CallByName(target, methodName); }

	public override bool Equals(object obj)
	{
		return obj is EventDelegate d && ReferenceEquals(d.target, target) && d.methodName == methodName;
	}
	public override int GetHashCode() { return methodName.GetHashCode(); }
}

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor, delayLeft;
	bool begun;

	protected abstract void OnUpdate(float factor);

	public void AddOnFinished(EventDelegate del) { if (!onFinished.Contains(del)) onFinished.Add(del); }
	public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }

	public void PlayForward() { enabled = true; }

	public void ResetToBeginning()
	{
		begun = false;
		factor = 0f;
		OnUpdate(0f);
	}

	/// <summary>NGUI tweens ignore the time scale by default: they run on real frame time.</summary>
	void Update()
	{
		if (!begun) { begun = true; delayLeft = delay; }
		if (delayLeft > 0f) { delayLeft -= Engine.FrameStep; return; }
		factor = duration <= 0f ? 1f : factor + Engine.FrameStep / duration;
		if (factor < 1f) { OnUpdate(factor); return; }
		factor = 1f;
		OnUpdate(1f);
		enabled = false;
		begun = false;
		factor = 0f;
		foreach (EventDelegate d in new List<EventDelegate>(onFinished)) d.Execute();
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, f);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}
