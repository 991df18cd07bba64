// Replaces GoKitLite (Prime31's lightweight tween library): position, rotation and material colour
// tweens with a delay, easing and loops, run by a hidden object, made on first use and kept across
// scene loads, whose Update advances them by Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

public class GoKitLite : MonoBehaviour {
	public enum LoopType { RestartFromBeginning, PingPong }

	public class Tween {
		internal Transform trans;
		internal int kind; // 0 position, 1 euler angles, 2 material colour
		internal Vector3 from, to;
		internal Color fromC, toC;
		internal float duration, delay;
		internal System.Func<float, float, float> ease;
		internal System.Action<Tween> onComplete;
		LoopType loopType;
		int loops, run;
		float elapsed;

		// loops -1 is forever; a ping-pong loop goes there and back.
		public Tween setLoopType(LoopType loopType, int loops = 1) {
			this.loopType = loopType;
			this.loops = loops < 0 ? -1 : loopType == LoopType.PingPong ? loops * 2 - 1 : loops;
			return this;
		}

		public Tween setCompletionHandler(System.Action<Tween> onComplete) {
			this.onComplete = onComplete;
			return this;
		}

		// Advances dt seconds; true when done.
		internal bool tick(float dt) {
			elapsed += dt;
			if (elapsed < delay) return false;
			float t = elapsed - delay;
			for (; duration > 0 && t >= duration && (loops < 0 || run < loops); run++) {
				t -= duration;
				elapsed -= duration;
			}
			bool end = t >= duration;
			if (end) t = duration;
			set(ease(loopType == LoopType.PingPong && run % 2 == 1 ? duration - t : t, duration));
			return end;
		}

		internal void set(float e) {
			if (kind == 2) {
				trans.renderer.material.color = fromC + (toC - fromC) * e;
				return;
			}
			Vector3 v = from + (to - from) * e;
			if (kind == 0) trans.position = v;
			else trans.eulerAngles = v;
		}
	}

	static GoKitLite _instance;
	List<Tween> tweens = new List<Tween>();

	public static GoKitLite instance {
		get {
			init();
			return _instance;
		}
	}

	public static void init() {
		if (_instance != null) return;
		GameObject go = new GameObject("GoKitLite");
		DontDestroyOnLoad(go);
		_instance = go.AddComponent<GoKitLite>();
	}

	// A null easeFunction is linear.
	public Tween positionTo(Transform trans, float duration, Vector3 targetPosition, float delay, System.Func<float, float, float> easeFunction, bool isRelativeTween = false) {
		Vector3 from = trans.position;
		return add(new Tween { kind = 0, from = from, to = isRelativeTween ? from + targetPosition : targetPosition }, trans, duration, delay, easeFunction);
	}

	public Tween rotationTo(Transform trans, float duration, Vector3 targetEulers, float delay, System.Func<float, float, float> easeFunction, bool isRelativeTween = false) {
		Vector3 from = trans.eulerAngles;
		return add(new Tween { kind = 1, from = from, to = isRelativeTween ? from + targetEulers : targetEulers }, trans, duration, delay, easeFunction);
	}

	public Tween colorTo(Transform trans, float duration, Color targetColor, float delay, System.Func<float, float, float> easeFunction, bool isRelativeTween = false) {
		Color from = trans.renderer.material.color;
		return add(new Tween { kind = 2, fromC = from, toC = isRelativeTween ? from + targetColor : targetColor }, trans, duration, delay, easeFunction);
	}

	// Sets the colour at once and tweens back to the current one.
	public Tween colorFrom(Transform trans, float duration, Color fromColor, float delay, System.Func<float, float, float> easeFunction, bool isRelativeTween = false) {
		Color to = trans.renderer.material.color;
		Tween tween = add(new Tween { kind = 2, fromC = isRelativeTween ? to + fromColor : fromColor, toC = to }, trans, duration, delay, easeFunction);
		tween.set(0);
		return tween;
	}

	Tween add(Tween tween, Transform trans, float duration, float delay, System.Func<float, float, float> easeFunction) {
		tween.trans = trans;
		tween.duration = duration;
		tween.delay = delay;
		tween.ease = easeFunction ?? GoKitLiteEasing.Linear.EaseNone;
		tweens.Add(tween);
		return tween;
	}

	// bringToCompletion sets every tween to its target values; no completion handler runs.
	public void stopAllTweens(bool bringToCompletion) {
		if (bringToCompletion)
			foreach (Tween tween in tweens)
				if (tween.trans != null) tween.set(1);
		tweens.Clear();
	}

	void Update() {
		foreach (Tween tween in tweens.ToArray()) {
			if (!tweens.Contains(tween)) continue;
			if (tween.trans == null) {
				tweens.Remove(tween);
			} else if (tween.tick(Time.deltaTime)) {
				tweens.Remove(tween);
				if (tween.onComplete != null) tween.onComplete(tween);
			}
		}
	}
}
