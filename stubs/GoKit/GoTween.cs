// Replaces GoKit's GoTween (Prime31 GoKit): moves a Transform's (or a GameObject's) position,
// localPosition, scale and local euler angles, or its material's colour, from their values when it
// first runs to the config's, eased; a tween whose target was destroyed stops.
using System.Collections.Generic;
using UnityEngine;

public class GoTween : AbstractGoTween {
	public GoEaseType easeType;
	internal bool ready;
	object target;
	List<GoTweenConfig.Prop> props;

	public GoTween(object target, float duration, GoTweenConfig config, System.Action<AbstractGoTween> onComplete = null) {
		this.target = target;
		this.duration = duration;
		this.onComplete = onComplete;
		props = config.props;
		easeType = config.easeType;
		iterations = config.iterations;
		loopType = config.loopType;
	}

	internal bool targetGone { get { return (target as Object) == null; } }

	internal override void update(float dt) {
		if (targetGone) running = false;
		else base.update(dt);
	}

	internal override void goTo(float t) {
		if ((target as Object) == null) return;
		// Only a Transform or GameObject target works in this stub, and any other object throws on
		// the cast, unlike GoKit, which tweens the named properties of any object.
		Transform tr = target as Transform ?? ((GameObject)target).transform;
		float e = ease(easeType, t / duration);
		foreach (GoTweenConfig.Prop p in props) {
			if (p.kind == 4) {
				Material m = tr.renderer.material;
				if (!ready) {
					p.fromC = m.color;
					if (p.relative) p.toC += p.fromC;
				}
				m.color = p.fromC + (p.toC - p.fromC) * e;
				continue;
			}
			if (!ready) {
				p.from = p.kind == 0 ? tr.localPosition : p.kind == 1 ? tr.position : p.kind == 2 ? tr.localScale : tr.localEulerAngles;
				if (p.relative) p.to += p.from;
			}
			Vector3 v = p.from + (p.to - p.from) * e;
			if (p.kind == 0) tr.localPosition = v;
			else if (p.kind == 1) tr.position = v;
			else if (p.kind == 2) tr.localScale = v;
			else tr.localEulerAngles = v;
		}
		ready = true;
	}

	internal override void rewind() {
		if (ready) goTo(0);
	}

	// Robert Penner's equations on t = 0..1.
	static float ease(GoEaseType type, float t) {
		switch (type) {
		case GoEaseType.SineIn: return 1 - Mathf.Cos(t * Mathf.PI / 2);
		case GoEaseType.SineOut: return Mathf.Sin(t * Mathf.PI / 2);
		case GoEaseType.SineInOut: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1);
		case GoEaseType.ExpoIn: return t == 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
		case GoEaseType.ExpoInOut:
			if (t == 0 || t == 1) return t;
			return t < 0.5f ? 0.5f * Mathf.Pow(2, 20 * t - 10) : 1 - 0.5f * Mathf.Pow(2, 10 - 20 * t);
		case GoEaseType.ElasticOut:
			if (t == 0 || t == 1) return t;
			return Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * 2 * Mathf.PI / 0.3f) + 1;
		default: return t;
		}
	}
}
