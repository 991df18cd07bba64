using UnityEngine;

[RequireComponent (typeof(MeshCollider))]
public class volumeControl : MonoBehaviour {
	
	public GameObject volumeTrack;
	public GameObject displayText;	
	Vector3 screenPoint;
	Vector3 offset;
	private float volumeTrackWidth;
	//offset to iron out small differnces on initial press position
	private float trackingOffset = 0;	
	private float soundVolume = 1.0f;
	private int soundVolumePercentage = 100;
	
	void OnMouseDown() {
		// Convert world position to screen position.
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		
		// Keeps the grab point's distance from the knob, so it does not jump on the first drag.
		offset = gameObject.transform.position -
			Camera.main.ScreenToWorldPoint(new Vector3(
			Input.mousePosition.x,
			transform.position.y,
			screenPoint.z));
	}
	//DONt REMOVE
	void OnMouseUp() {
		Debug.Log("up");
	}
	
	//Drag the sliding thingy
	void OnMouseDrag() {
		Vector3 screenMousePos = new Vector3(
            Input.mousePosition.x,
            transform.position.y,
            screenPoint.z);
        var mousePos = Camera.main.ScreenToWorldPoint(screenMousePos) + offset;
		//dont go out of range: a drag past either end stops the knob on that end
		mousePos.x = Mathf.Clamp(mousePos.x + trackingOffset, volumeTrack.renderer.bounds.min.x, volumeTrack.renderer.bounds.max.x) - trackingOffset;
		//for odd reasons max is min and min is max of things like rotation 
		//but since track is only 1 cube and has rotation of its own correction must be inverted here
		if(volumeTrack.renderer.bounds.max.x >= mousePos.x+trackingOffset){
			if(volumeTrack.renderer.bounds.min.x <= mousePos.x+trackingOffset){
				transform.position = mousePos;
				//ths function converts volume to percentage
				soundVolume = (transform.position.x - volumeTrack.renderer.bounds.min.x)*1.0f/ volumeTrack.renderer.bounds.size.x;
				print(soundVolume);
				updateDisplayText();
			}
		}
	}
	
	public int getPercentage(){
		// Truncates, so 0.999 shows 99.
		return (int)(getSoundVolume()* 100);
	}
	
	public float getSoundVolume(){
		return soundVolume;
	}
	
	public void updateSliderPosition(){
		//to update slider, change the soundVolume first
		//do not set global volume with this script

		float tempPosition = soundVolume*volumeTrack.renderer.bounds.size.x + volumeTrack.renderer.bounds.min.x;

		transform.position = new Vector3 (tempPosition,transform.position.y,transform.position.z);
		updateDisplayText();
	}
	
	public void updateDisplayText(){
		if(displayText != null){
			displayText.GetComponent<TextMesh>().text = getPercentage() +"%";
		}
	}
	
	/// <summary>
	/// Not clamped, so values outside 0..1 place the knob beyond the track. It does not move the
	/// knob by itself; call updateSliderPosition afterwards.
	/// </summary>
	public void setSoundVolume( float newVol){
		soundVolume = newVol;
	}
	/// <summary>
	/// The percentage shown is always derived from soundVolume, not from this field.
	/// </summary>
	public void setSoundVolumePercentage(int newVol){
		soundVolumePercentage = newVol;
		soundVolume = newVol/100f;
	}
	
	void Start () {
		volumeTrackWidth = volumeTrack.renderer.bounds.size.x; 
	}
}
