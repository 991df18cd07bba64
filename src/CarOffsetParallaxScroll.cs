/*
 * Scrolls this renderer's shared material texture sideways at a base speed plus a share of the
 * car's speed, for a parallax layer. Writing to sharedMaterial changes every renderer that uses
 * that material. _Awake must be called from outside first; until it sets c, Update returns at
 * once.
 */
using UnityEngine;

public class CarOffsetParallaxScroll : MonoBehaviour {
	public int movePercentMultiplier = 1;


	public float scrollSpeed;
	public float carScrollPercent;
	public bool on = true;

	GameObject car;
	CarBody c;

	float offset;
	float startScrollSpeed;
	float movement;
	public float constantYOffset;
	public float moveX = 0f, moveY = 0f;
	public bool skip;


	protected Material _material;

	public void _Awake() {
		c = Globals.instance.carScript;
		_material = renderer.sharedMaterial;
		// For example, carScrollPercent 90 with multiplier 1 gives 1/(10*100) = 0.001 per unit of
		// speed; 100 percent gives 0 and avoids dividing by zero.
		if(carScrollPercent!=100f)
			movement = 1f/((100f-carScrollPercent)*( 100*movePercentMultiplier) );
		else
			movement = 0;
		startScrollSpeed = scrollSpeed;
		
		if(on)
			TurnOn();
		else
			TurnOff();
		
	}

	public void Update() {
		if(c==null)
			return;
		float speed = c.getSpeed();

		// Speeds below 3 count as stopped, leaving only the base scroll.
		if(speed < 3)
			speed = 0;
		// Car direction times speed times movement, plus scrollSpeed*0.01, scaled by frame time;
		// for example, direction 1, speed 20, movement 0.001 and scrollSpeed 0 give 0.02 per
		// second.
		float tick = ((c.getDirection()) * ((speed) * movement) + scrollSpeed*0.01f) * Time.deltaTime;
		
		if(on){
			offset += tick;
			_material.mainTextureOffset = new Vector2(offset, constantYOffset);
		} else if( !on && offset > 0) {

			// When off, the offset is wound back by the same tick and clamped so it never goes
			// below zero.
			offset = Mathf.Max(0,offset - tick );
			_material.mainTextureOffset = new Vector2(offset, constantYOffset);
		}
	}
	
	public void TurnOn() {
		on = true;
		scrollSpeed = startScrollSpeed;
		offset = 0.1f;
		_material.mainTextureOffset = new Vector2(0f, 0.5f);
	}
	
	public void TurnOff() {
		on = false;
		offset = 0.1f;
		scrollSpeed = 0.002f;
		_material.mainTextureOffset = new Vector2(0.5f, 0.5f);
	}
}
