// A small working replacement for the NGUI widgets, tweens and event delegates that the scripts
// call, written from its callers; not NGUI itself.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIPanel : MonoBehaviour { }

public class TweenRotation : MonoBehaviour { }

public class UISprite : MonoBehaviour
{
	public Color color = new Color (1, 1, 1, 1);
	public int height;
}

// Calls a public method of the target when fired.
public class EventDelegate
{
	MonoBehaviour target;
	string methodName;

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute ()
	{
		target.GetType ().GetMethod (methodName).Invoke (target, null);
	}
}

/// <summary>
/// While enabled, moves a factor toward 1 (forward) or 0 (reverse) by Time.deltaTime / duration and
/// applies it; at the end it disables itself, then fires onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate> ();
	Direction direction = Direction.Forward;
	float factor;

	void Update ()
	{
		factor = System.Math.Clamp (factor + (int)direction * Time.deltaTime / duration, 0f, 1f);
		Sample (factor);
		if (factor == (direction == Direction.Forward ? 1f : 0f)) {
			enabled = false;
			foreach (var finished in onFinished)
				finished.Execute ();
		}
	}

	protected abstract void Sample (float factor);

	protected static float Lerp (float from, float to, float factor)
	{
		return from + (to - from) * factor;
	}

	// Plays forward from where the factor stands.
	public void Play ()
	{
		direction = Direction.Forward;
		enabled = true;
	}

	// Turns the direction and plays.
	public void Toggle ()
	{
		direction = (Direction)(-(int)direction);
		enabled = true;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample (float factor)
	{
		transform.localPosition = new Vector3 (Lerp (from.x, to.x, factor), Lerp (from.y, to.y, factor), Lerp (from.z, to.z, factor));
	}
}

// Fades the UISprite on its object.
public class TweenAlpha : UITweener
{
	public float from, to;

	protected override void Sample (float factor)
	{
		var sprite = GetComponent<UISprite> ();
		sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, Lerp (from, to, factor));
	}
}
