using UnityEngine;

[RequireComponent (typeof(TouchButton))]
public class slider : MonoBehaviour {
	//volume slider bar
	public GameObject track;
	//track width for setting "percentages"
	private float trackWidth;
	//initial position, not very useful but keep
	private Vector3 initPosition; 
	//touch button component, for pressed check
	private TouchButton tb;
	//camera used to convert touch positions
	private Camera OrthoCam;
	//current world position of touch
	private Vector2 mousePos;
	//percentage 0-100 with 100 being highest, inverting direction when set
	public bool Inverse;
	//a margin for track boundaries
	float margins = 5;
	
	
	void Start () {
		tb = GetComponent<TouchButton>();
		OrthoCam = GameObject.FindGameObjectWithTag("HUDCamera").camera;
		//set the track width from renderer
		trackWidth = track.renderer.bounds.size.x;
	}
	
	void Update () {
		if(tb.isPressed() == true){
			// Every touch is tested, so the last touch inside the track sets the handle.
			for(int i = 0; i < Input.touchCount; i++){
				//get world location from screen touched position
				mousePos = OrthoCam.ScreenToWorldPoint(new Vector3(Input.GetTouch(i).position.x,Input.GetTouch(i).position.y,1));
				//get current location for comparison in the next 2 lines
				//prevent objects going out of track boundaries
				if(mousePos.x > track.transform.position.x){
					if(mousePos.x < track.transform.position.x + trackWidth){
						this.transform.position = new Vector3(mousePos.x,
					                                      	this.transform.position.y,
					                                        this.transform.position.z);
					}
				}
			}
		}
		//reset when press released and when pressed outside the buttom after pressed
		if(tb.isReleased() || tb.isReleasedOutside() == true){
			tb.resetButton();
		}
	}
	//get percentage sounds currently
	public int getPercentage(){
		// Re-caches trackWidth so this also works before Start has run.
		Start();
		//percentage function calculates x percent differently when x's position is at center of something 
		//as opposed to being at most left
		int i = Mathf.FloorToInt(this.transform.localPosition.x*100/trackWidth);
		//more unity funkiness:
		//when is most left of a bounding box, x actually represents half of the bounding box width so widths -8 units will compute
		// as -4, thus the following 2lines 
		i = (i < 8)? 0 : i;
		if(Inverse){
			return 100-i;
		}
		return i;
	}
	//set percentage of sounds slider
	public void setPercentage(int perc){
		Start();
		if(Inverse){
			perc = 100-perc;
		}
		// E.g. 25 on a track 80 wide gives 20; with Inverse, 25 is placed as 75.
		float newPos = trackWidth*perc*0.01f;
		//update object position
		this.transform.localPosition = new Vector3(newPos,this.transform.localPosition.y,this.transform.localPosition.z);
	}
}
