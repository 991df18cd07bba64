using UnityEngine;

/// <summary>
/// Floating joystick: the first press sets the centre, and the background moves there.
/// </summary>
[RequireComponent (typeof(TouchButton))]
public class joystickPlane :MonoBehaviour {
	public GameObject BackGround;
	public float radius = 50;	
	//position of joystick
	private Vector2 position = Vector2.zero;
	private TouchButton joyst;
	//camera
	private Camera OrthoCam;
	//current world position of mouse
	private Vector3 mousePos;
	//initial mouse position
	private Vector3 initMousePosition;
	//init pos of ojbject in question
	private Vector3 initScreenJoysPos;
	//init pos of camera
	private Vector3 InitCamPosition;
	//final position of joystick
	private Vector2 pos = new Vector2(300,300);
	//init local joystick positiion
	private Vector3 initLocalJoysPos = new Vector3(-771f,-506f,1);
	//temporary vector for mouse positions clamping within radius
	private Vector2 clampBound = Vector2.zero;
	private int lastFingerId = -1;						// Finger last used for this joystick
	
	//first click
	private bool firstClick = true;
	void Start () {
		joyst = GetComponent<TouchButton>();
		OrthoCam = GameObject.FindGameObjectWithTag("HUDCamera").camera;
		initScreenJoysPos = OrthoCam.WorldToScreenPoint(this.transform.position);
		initLocalJoysPos = this.transform.position;
		InitCamPosition = OrthoCam.transform.position;
		Debug.Log("screen: "+initScreenJoysPos + ", world"+ initLocalJoysPos);
		}
	
	// Update is called once per frame
	void Update () {
		//if joystick is pressed
		if(joyst.isPressed() == true){			
			for(int i = 0; i < Input.touchCount; i++){
				// firstClick stays true from a reset until the pressing finger's touch, so its position becomes
				// the stick's centre only once per press.
				if(firstClick && joyst.getFingerId() == Input.GetTouch(i).fingerId){
					initScreenJoysPos = new Vector3(Input.GetTouch(i).position.x,Input.GetTouch(i).position.y,0);
					firstClick = false;
					if(BackGround != null){
						BackGround.transform.position = OrthoCam.ScreenToWorldPoint(new Vector3(initScreenJoysPos.x,initScreenJoysPos.y,2));
					}
				}
				// Only the finger held by the TouchButton drives the stick.
				if(joyst.getFingerId() == Input.GetTouch(i).fingerId){
					//get finger's relative position to initScreenJoysPos
					 pos = new Vector2(initScreenJoysPos.x-Input.GetTouch(i).position.x, initScreenJoysPos.y-Input.GetTouch(i).position.y);
					//limit these releative positions to joystick radius
					//as a base concept, imaginge the joystick ball as a hollow sphere (hollow circle in 2d)
					//sticking around the joystick "BackGround" and release the joystick ball to move in a radius
					//around the initScreenJoysPos or joystick "BackGround"
					clampBound = Vector2.ClampMagnitude(pos, radius);
					
					mousePos = new Vector3(initScreenJoysPos.x + (clampBound.x*-1) ,initScreenJoysPos.y + (clampBound.y*-1), 0);		
					//mouse position to OrthoCam
					this.transform.position = OrthoCam.ScreenToWorldPoint(new Vector3(mousePos.x,mousePos.y,0));
					//this is a 2d game thus z position must be 0				
					this.transform.localPosition = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,0);
					//make using "position" easier, by dividing boundClamp pos by radius
					position = new Vector2(clampBound.x/radius*-1,clampBound.y/radius*-1);
				}
			}
		
		}
		//reset when press released and when pressed outside the buttom after pressed
		if(joyst.isReleased() == true || joyst.isReleasedOutside() == true ){
			// Reset runs for both kinds of release, so the stick never stays deflected after the
			// finger lifts.
			ResetJoystick();			
			joyst.resetButton();
			}
	}
	
	//the actual reset
	void ResetJoystick()
	{
		// Lets the next press pick a new centre.
		firstClick = true;
		lastFingerId = -1;
		position = Vector2.zero;
		this.transform.localPosition = Vector3.zero;
		if(BackGround != null){
					// The background goes back to the parent's origin, one unit along z.
					BackGround.transform.localPosition = (new Vector3(0,0,1));
			}
	}
	//returns current joystick position
	//main method for controlling things that move
	public Vector2 getPositions(){
		return position;	
	}
}
