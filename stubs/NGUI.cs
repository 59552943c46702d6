/*
 * Stand-in for the NGUI widget library (UIWidget, UILabel, UISprite, UIGrid, UIScrollBar,
 * UICenterOnChild, UIButton, UIButtonColor, UIButtonMessage, UITweener, TweenPosition, TweenAlpha,
 * NGUITools). Widgets keep their text, colour and alpha; tweens move localPosition or alpha over
 * time in Update; a button message calls its function on its target when the host presses it.
 * Nothing is drawn.
 */
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 20;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 20;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f, cellHeight = 200f;
	public bool hideInactive = true;
	/// <summary>Lays the active children out in one row, cellWidth apart.</summary>
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
			if (!hideInactive || child.gameObject.activeSelf) child.localPosition = new Vector3(cellWidth * i++, 0, 0);
	}
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

/// <summary>Centres a scroll view on one child and reports it through onCenter.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);
	public OnCenterCallback onCenter;
	public GameObject centeredObject;
	public void CenterOn(Transform target)
	{
		if (target == null) return;
		centeredObject = target.gameObject;
		transform.localPosition = -target.localPosition;
		if (onCenter != null) onCenter(centeredObject);
	}
	/// <summary>Centres on the child nearest the middle of the view (as after a drag ends).</summary>
	public void Recenter()
	{
		Transform nearest = transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
			.OrderBy(t => (t.localPosition + transform.localPosition).magnitude).FirstOrDefault();
		CenterOn(nearest);
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	public State state = State.Normal;
	public virtual void SetState(State s, bool immediate) { state = s; }
}

public class UIButton : UIButtonColor
{
	public bool isEnabled { get { return state != State.Disabled; } set { SetState(value ? State.Normal : State.Disabled, true); } }
}

/// <summary>On a click, sends functionName to target (or to its own object when no target is set).</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	public void OnClick()
	{
		if (!enabled || !gameObject.activeInHierarchy || string.IsNullOrEmpty(functionName)) return;
		GameObject t = target != null ? target : gameObject;
		t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	protected float elapsed;
	protected abstract void Sample(float factor);
	void Update()
	{
		elapsed += Time.deltaTime;
		float f = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		Sample(f);
		if (f >= 1) enabled = false;
	}
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>() ?? go.AddComponent<T>();
		tw.duration = duration;
		tw.elapsed = 0;
		tw.enabled = true;
		return tw;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tw = Begin<TweenPosition>(go, duration);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		if (duration <= 0) { tw.Sample(1); tw.enabled = false; }
		return tw;
	}
}

public class TweenAlpha : UITweener
{
	public float from, to;
	public float value
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : alphaNoWidget; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; alphaNoWidget = value; }
	}
	float alphaNoWidget = 1f;
	protected override void Sample(float f) { value = Mathf.Lerp(from, to, f); }
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = Begin<TweenAlpha>(go, duration);
		tw.from = tw.value;
		tw.to = alpha;
		if (duration <= 0) { tw.Sample(1); tw.enabled = false; }
		return tw;
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
	public static bool GetActive(Behaviour b) { return b != null && b.enabled && b.gameObject.activeInHierarchy; }
}
