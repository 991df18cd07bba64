/*
 * Touch button that raycasts each touch from a camera and tracks press state on this transform. It
 * uses the assigned camera, otherwise the object named GUICamera. Update sets pressed when a touch
 * begins on the button and remembers that finger. When a touch ends while pressed, it restores the
 * scale and, if the touch is over the button, marks a release. Callers poll isPressed, isReleased
 * and isReleasedOutside, and resetButton clears all state.
 */
using UnityEngine;

public class TouchButton : MonoBehaviour {
	public Camera CameraRay;
	public GameObject scaledObject;
	public bool ScaleOnPress;
	/// <summary>
	/// When set, touches count only while exactly one finger is down; with two or more fingers,
	/// nothing is processed.
	/// </summary>
	public bool onlyOnefinger;
	public float sizeToScale = 1.28f;
	private Vector3 initialButtonScale;
	private Vector3 scaledValue;
	private GameObject objToScale;
	private new Camera camera;
	public bool pressed;
	public bool touched;
	public bool released;
	private int count;
	private Ray raym;
	private RaycastHit hitm;
	/// <summary>
	/// -1 means no finger owns the press.
	/// </summary>
	private int fingerId = -1;

	// Use this for initialization
	void Start () {
		if(CameraRay == null){
			camera = GameObject.Find("GUICamera").camera;
		}else{
			camera = CameraRay;
		}
		if(scaledObject == null){
			objToScale = gameObject;
		}else{
			objToScale = scaledObject;
		}
		initialButtonScale = objToScale.transform.localScale;
	}
	public void Disable(){
		gameObject.active = false;
	}
	public void Activate(){
		gameObject.active = true;
	}
	public void setFingerId(int i){
		fingerId = i;
	}
	public int getFingerId(){
		return fingerId;
	}
	// Update is called once per frame
	void Update () {
		if(onlyOnefinger){
			count = Input.touchCount == 1 ? 1 : 0;
		}else{
			count = Input.touchCount;
		}
		if(count > 0){
			raym = new Ray();
			hitm = new RaycastHit();
			if(CameraRay == null){
				camera = GameObject.Find("GUICamera").camera;
			}else{
				camera = CameraRay;
			}
			raym = camera.ScreenPointToRay(Input.mousePosition);
			for(int i = 0; i < count; i++){
				raym = camera.ScreenPointToRay(Input.GetTouch(i).position);
				// Only a touch that begins this frame and hits this exact transform presses the
				// button. The break ends the scan, so later touches are not checked this frame.
				if(Input.GetTouch(i).phase == TouchPhase.Began && Physics.Raycast(raym, out hitm) && hitm.transform == transform){
					Debug.Log("you hit me Biatch !! : " + name.ToString());
					pressed = true;
					released = false;
					touched = true;
					// The first finger keeps ownership until a release clears it.
					if(getFingerId() == -1){
						setFingerId(Input.GetTouch(i).fingerId);
					}
					if(ScaleOnPress){
						// For example, a scale of (1,1,1) becomes (1.28,1.28,1.28) with the
						// default factor.
						scaledValue = initialButtonScale * sizeToScale;
						objToScale.transform.localScale = scaledValue;
					}
					break;
				}
				if(Input.GetTouch(i).phase == TouchPhase.Ended && pressed){
					// Scale is restored only for the owning finger, but the release check below
					// accepts any finger that ends over the button.
					if(getFingerId() == Input.GetTouch(i).fingerId && ScaleOnPress){
						objToScale.transform.localScale = initialButtonScale;
					}
					if(Physics.Raycast(raym, out hitm) && hitm.transform == transform){
						Debug.Log("you released me Biatch!! : " + name.ToString());
						pressed = false;
						released = true;
						touched = true;
						setFingerId(-1);
					}
				}
			}
		}
	}
	public bool isPressed(){
		return pressed;
	}
	/// <summary>
	/// True for any moving touch anywhere on screen, not only one on this button.
	/// </summary>
	public bool isDragged(){
		if(onlyOnefinger){
			count = Input.touchCount == 1 ? 1 : 0;
		}else{
			count = Input.touchCount;
		}
		for(int i = 0; i < count; i++){
			if(Input.GetTouch(i).phase == TouchPhase.Moved){
				return true;
			}
		}
		return false;
	}
	public bool isReleased(){
		// Consumes the release: it reports true once, then clears touched so later calls return
		// false until another release.
		if(touched && released){
			released = true;
			pressed = false;
			touched = false;
			return released;
		}
		return false;
	}
	public bool isReleasedOutside(){
		Ray ray = new Ray();
		RaycastHit hit = new RaycastHit();
		if(pressed && touched && !released){
			if(onlyOnefinger){
				count = Input.touchCount == 1 ? 1 : 0;
			}else{
				count = Input.touchCount;
			}
			for(int i = 0; i < count; i++){
				ray = camera.ScreenPointToRay(Input.GetTouch(i).position);
				if(Input.GetTouch(i).phase == TouchPhase.Ended && pressed){
					if(getFingerId() == Input.GetTouch(i).fingerId){
						if(ScaleOnPress){
							objToScale.transform.localScale = initialButtonScale;
						}
						// Ending off the button, or over another object, counts as outside; ending
						// on the button only drops the finger id.
						if(!Physics.Raycast(ray, out hit) || hit.transform != transform){
							pressed = false;
							setFingerId(-1);
							return true;
						}
						setFingerId(-1);
					}
				}
			}
		}
		return false;
	}
	public void resetButton(){
		pressed = false;
		touched = false;
		released = false;
		fingerId = -1;
		objToScale.transform.localScale = initialButtonScale;
	}
}
