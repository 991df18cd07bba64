/*
 * Plays a sprite-sheet explosion and, once the frame counter reaches customLoopB - 1, stops
 * updating and returns the object to ObjectPool.
 */
using UnityEngine;

public class ExplosionAnimation : SpriteAnimation {

	bool _once;
	// Use this for initialization
	public void Start () {
		resetCustomLoop();
		_once = true;
	}

	void Update() {
		if(_once) {
			_Update();
			print( "-------->" + getCurrentFrame() + ">=" + customLoopB);
			if(getCurrentFrame() >= customLoopB-1){
				print("-------->Done eplosion Anim");
				_once = false;
				ObjectPool.instance.PoolObject(gameObject);
			}
		}
	}
}
