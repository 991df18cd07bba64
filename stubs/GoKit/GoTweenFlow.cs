// Replaces GoKit's GoTweenFlow (Prime31 GoKit): tweens inserted at times, running together.
public class GoTweenFlow : AbstractGoTweenCollection {
	public GoTweenFlow insert(float startTime, GoTween tween) {
		add(startTime, tween, tween.duration);
		return this;
	}
}
