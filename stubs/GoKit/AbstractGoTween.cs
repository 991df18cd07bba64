// Replaces GoKit's AbstractGoTween (Prime31 GoKit): the timing that GoTween, GoTweenFlow and
// GoTweenChain share: iterations, ping-pong, start and complete handlers, play, complete,
// restart and destroy.
using System;

public abstract class AbstractGoTween {
	public bool autoRemoveOnComplete = true;
	internal float duration;
	internal int iterations = 1;
	internal GoLoopType loopType;
	internal bool running;
	internal Action<AbstractGoTween> onComplete;
	Action<AbstractGoTween> onStart;
	float elapsed;
	int iteration;
	bool started, done;

	public void setOnCompleteHandler(Action<AbstractGoTween> onComplete) {
		this.onComplete = onComplete;
	}

	public void setOnStartHandler(Action<AbstractGoTween> onStart) {
		this.onStart = onStart;
	}

	public void setIterations(int iterations) {
		this.iterations = iterations;
	}

	public void play() {
		running = true;
		Go.addTween(this);
	}

	public void destroy() {
		running = false;
	}

	// Back to the start values, then plays again from the beginning (there are no delays to skip).
	public void restart(bool skipDelay) {
		elapsed = 0;
		iteration = 0;
		started = done = false;
		rewind();
		play();
	}

	// Jumps to the end of the last iteration and calls the complete handler.
	public void complete() {
		if (done) return;
		if (iterations > 0) iteration = iterations - 1;
		goTo(at(duration));
		finish();
	}

	// Advances dt seconds; -1 iterations run forever, odd ping-pong iterations run backwards.
	internal virtual void update(float dt) {
		if (!started) {
			started = true;
			if (onStart != null) onStart(this);
		}
		elapsed += dt;
		for (; duration > 0 && elapsed >= duration && (iterations < 0 || iteration < iterations - 1); iteration++) {
			goTo(at(duration));
			elapsed -= duration;
			newIteration();
		}
		if (elapsed < duration) {
			goTo(at(elapsed));
		} else {
			goTo(at(duration));
			finish();
		}
	}

	float at(float t) {
		return loopType == GoLoopType.PingPong && iteration % 2 == 1 ? duration - t : t;
	}

	void finish() {
		done = true;
		running = false;
		if (onComplete != null) onComplete(this);
	}

	// Sets the values for time t (0..duration) of one iteration.
	internal abstract void goTo(float t);

	internal virtual void newIteration() {
	}

	internal abstract void rewind();
}
