// Stand-in for NGUI, the UI plug-in: widgets keep what they would draw (sprite name, label text,
// depth, alpha) and the tweens move or fade them over time. Only what the game's scripts call.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public float alpha = 1f;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

// Plays a sprite's frames while enabled; the frames are blank here.
public class UISpriteAnimation : MonoBehaviour
{
}

// Once enabled, runs from 0 to 1 over duration seconds, then disables itself.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	protected float elapsed;

	void Update ()
	{
		elapsed += Time.deltaTime;
		float factor = Math.Min (1f, elapsed / duration);
		Sample (factor);
		if (factor >= 1f) {
			enabled = false;
		}
	}

	protected abstract void Sample (float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample (float factor) => transform.localPosition = Vector3.Lerp (from, to, factor);
}

public class TweenAlpha : UITweener
{
	public float from, to = 1f;

	protected override void Sample (float factor)
	{
		UIWidget widget = GetComponent<UIWidget> ();
		if (widget) {
			widget.alpha = from + (to - from) * factor;
		}
	}

	// Fades the object's widget from its current alpha to alpha.
	public static TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha> ();
		if (!tween) {
			tween = go.AddComponent<TweenAlpha> ();
		}
		UIWidget widget = go.GetComponent<UIWidget> ();
		tween.from = widget ? widget.alpha : 1f;
		tween.to = alpha;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = true;
		return tween;
	}
}
