using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads vertical swipes from the touches, each finger on its own so that a swipe works while
/// another finger holds a pedal.
/// </summary>
public class TouchManager : MonoBehaviour {
	// Vertical travel, as a fraction of the screen height, that makes a swipe.
	public float swipeLength = 0.1f;

	Dictionary<int, Vector2> startPositions = new Dictionary<int, Vector2>();

	public void _Start() {
		startPositions.Clear();
	}

	/// <summary>
	/// Once a frame: null with no touch, "swipeup" or "swipedown" the frame a finger has moved
	/// swipeLength up or down from where it went down (or last swiped), else "".
	/// </summary>
	public string _Update() {
		if(Input.touchCount == 0) {
			startPositions.Clear();
			return null;
		}
		string result = "";
		for(int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began || !startPositions.ContainsKey(touch.fingerId))
				startPositions[touch.fingerId] = touch.position;
			float moved = touch.position.y - startPositions[touch.fingerId].y;
			if(Mathf.Abs(moved) >= swipeLength * Screen.height) {
				result = moved > 0 ? "swipeup" : "swipedown";
				// The next swipe of this finger counts from here.
				startPositions[touch.fingerId] = touch.position;
			}
		}
		return result;
	}
}
