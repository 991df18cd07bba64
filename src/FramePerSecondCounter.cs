using UnityEngine;

/// <summary>
/// Counts the frames of each updateInterval of game time and keeps the rate in Globals.fps.
/// </summary>
public class FramePerSecondCounter : MonoBehaviour {
	public float updateInterval = 0.5f;
	int frames;
	float elapsed;

	void Update() {
		frames++;
		elapsed += Time.deltaTime;
		if(elapsed >= updateInterval) {
			Globals.instance.fps = frames / elapsed;
			frames = 0;
			elapsed = 0;
		}
	}
}
