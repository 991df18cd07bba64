/*
 * Scrolls this renderer's own material texture sideways at scrollSpeed*0.01 units per second while
 * on. When off, the offset slides back toward zero at the slow speed TurnOff sets. TurnOn and
 * TurnOff each restart the offset at 0.1.
 */
using UnityEngine;

public class OffsetParallaxScroll : MonoBehaviour {

	public float moveX = 0f, moveY = 0f;
	public bool skip;


	public float scrollSpeed;
	public bool on = true;

	float offset;
	float startScrollSpeed;

	protected Material _material;

	void Awake() {
		_material = renderer.material;
		startScrollSpeed = scrollSpeed;
		if(on)
			TurnOn();
		else
			TurnOff();
	}

	void Update() {
		// For example, scrollSpeed 5 gives 0.05 per second; after TurnOff, 0.002 gives 0.00002 per
		// second.
		float tick = (scrollSpeed*0.01f) * Time.deltaTime;
		
		if(on){
			offset += tick;
			// The y offset is always written as 0 here, replacing the 0.5 set by TurnOn or
			// TurnOff.
			_material.mainTextureOffset = new Vector2(offset, 0f);
			
		} else if(!on && offset > 0) {

			offset = Mathf.Max(0,offset - tick );
			_material.mainTextureOffset = new Vector2(offset, 0f);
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
