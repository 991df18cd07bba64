// Replaces GoKit's GoTweenChain (Prime31 GoKit): tweens and pauses run one after another.
public class GoTweenChain : AbstractGoTweenCollection {
	public GoTweenChain append(GoTween tween) {
		add(duration, tween, tween.duration);
		return this;
	}

	public GoTweenChain appendDelay(float delay) {
		add(duration, null, delay);
		return this;
	}
}
