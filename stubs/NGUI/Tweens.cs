// Stands in for NGUI's tweens: an enabled tween moves its value along animationCurve, then stops and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	public float duration = 1f;
	public float tweenFactor;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	List<EventDelegate> running; // the list a finish is running

	public void ResetToBeginning() {
		tweenFactor = 0f;
		Sample(animationCurve.Evaluate(0f));
	}

	// Plays from the current factor.
	public void PlayForward() {
		enabled = true;
	}

	public void RemoveOnFinished(EventDelegate del) {
		onFinished.RemoveAll(d => del.Equals(d));
		if (running != null) running.RemoveAll(d => del.Equals(d));
	}

	protected void Update() {
		tweenFactor = duration > 0f ? tweenFactor + Time.deltaTime / duration : 1f;
		if (tweenFactor < 1f) {
			Sample(animationCurve.Evaluate(tweenFactor));
			return;
		}
		tweenFactor = 1f;
		Sample(animationCurve.Evaluate(1f));
		enabled = false;

		// The list runs swapped out: each handler once, unless removed meanwhile. Handlers not removed
		// stay for later finishes; handlers added meanwhile run at the next finish.
		List<EventDelegate> run = running = onFinished;
		onFinished = new List<EventDelegate>();
		List<EventDelegate> done = new List<EventDelegate>();
		foreach (EventDelegate d in run.ToArray()) {
			if (d == null || !run.Contains(d) || done.Contains(d)) continue;
			done.Add(d);
			d.Execute();
		}
		running = null;
		List<EventDelegate> added = onFinished;
		onFinished = new List<EventDelegate>();
		foreach (EventDelegate d in run) if (d != null) EventDelegate.Add(onFinished, d);
		foreach (EventDelegate d in added) EventDelegate.Add(onFinished, d);
	}

	// Applies from + (to - from) * f.
	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void Sample(float f) {
		transform.localPosition = from + (to - from) * f;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample(float f) {
		transform.localScale = from + (to - from) * f;
	}
}

// Fades the UIWidget, or else the UIPanel, on its object.
public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;

	protected override void Sample(float f) {
		float a = from + (to - from) * f;
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = a;
		else {
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) p.alpha = a;
		}
	}
}
