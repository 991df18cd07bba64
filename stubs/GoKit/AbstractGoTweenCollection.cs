// Replaces GoKit's AbstractGoTweenCollection (Prime31 GoKit): the timeline that a GoTweenFlow or
// GoTweenChain runs; each tween runs from its start time, in order of start; it stops when the
// targets of all its tweens were destroyed.
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractGoTweenCollection : AbstractGoTween {
	class Item {
		public float start, length;
		public GoTween tween;
		public bool done;
	}

	List<Item> items = new List<Item>();

	// A null tween is a pause of the given length.
	protected void add(float start, GoTween tween, float length) {
		int i = items.Count;
		while (i > 0 && items[i - 1].start > start) i--;
		items.Insert(i, new Item { start = start, tween = tween, length = length });
		duration = Mathf.Max(duration, start + length);
	}

	// Like its tweens, a flow or chain whose targets were all destroyed stops, with no handler.
	internal override void update(float dt) {
		if (items.Exists(i => i.tween != null) && items.TrueForAll(i => i.tween == null || i.tween.targetGone)) running = false;
		else base.update(dt);
	}

	internal override void goTo(float t) {
		foreach (Item item in items) {
			if (item.done || t < item.start) continue;
			item.done = t >= item.start + item.length;
			if (item.tween != null) item.tween.goTo(Mathf.Min(t - item.start, item.length));
		}
	}

	internal override void newIteration() {
		foreach (Item item in items) item.done = false;
	}

	// Puts back the start values of the tweens that have run, the earliest last.
	internal override void rewind() {
		newIteration();
		for (int i = items.Count - 1; i >= 0; i--)
			if (items[i].tween != null) items[i].tween.rewind();
	}
}
