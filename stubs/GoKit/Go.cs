// Replaces GoKit's Go (Prime31 GoKit): a hidden object, made on first use and kept across scene
// loads, whose Update advances every playing tween, flow and chain by Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour {
	static Go instance;
	List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	public static GoTween to(object target, float duration, GoTweenConfig config) {
		GoTween tween = new GoTween(target, duration, config);
		tween.play();
		return tween;
	}

	public static void removeTween(AbstractGoTween tween) {
		if (tween != null) tween.running = false;
	}

	internal static void addTween(AbstractGoTween tween) {
		if (instance == null) {
			GameObject go = new GameObject("GoKit");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<Go>();
		}
		if (!instance.tweens.Contains(tween)) instance.tweens.Add(tween);
	}

	void Update() {
		foreach (AbstractGoTween tween in tweens.ToArray())
			if (tween.running) tween.update(Time.deltaTime);
		tweens.RemoveAll(t => !t.running);
	}
}
