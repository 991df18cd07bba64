// Replaces GoKitLite's easing equations (Prime31 GoKitLite): each takes the time into the tween
// and its duration and gives the eased fraction (Robert Penner's equations).
using UnityEngine;

public static class GoKitLiteEasing {
	public static class Linear {
		public static float EaseNone(float t, float d) {
			return t / d;
		}
	}

	public static class Sinusoidal {
		public static float EaseOut(float t, float d) {
			return Mathf.Sin(t / d * Mathf.PI / 2);
		}

		public static float EaseInOut(float t, float d) {
			return -0.5f * (Mathf.Cos(Mathf.PI * t / d) - 1);
		}
	}

	public static class Bounce {
		public static float EaseOut(float t, float d) {
			t /= d;
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		}
	}
}
