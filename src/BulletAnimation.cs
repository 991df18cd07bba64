/*
 * Advances the inherited sprite-sheet animation every frame through SpriteAnimation._Update.
 */
using UnityEngine;

public class BulletAnimation : SpriteAnimation {

	void Update() {
		_Update();
	}

}
