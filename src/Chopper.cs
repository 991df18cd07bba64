/*
 * Helicopter that carries a car and drops it when ground comes near. Start records the starting
 * pose once, and reset restores it so the same object can be reused. Before release, each frame it
 * casts a ray downward from a point 24 units ahead. When that ray hits a mesh or box collider, it
 * frees the car and pushes it down. One second later it flies off with animateUp, and after three
 * seconds it destroys itself.
 */
using UnityEngine;

public class Chopper : MonoBehaviour {
	public float force=4.0f;
	public bool accelerate = false;
	public GameObject left;
	public GameObject right;
	public GameObject Base;
	public int heli_case = 0;
	public Rigidbody rb_Left;
	public Rigidbody rb_Right;
	
	private bool released = false;
	private float releaseTime = 0.0f;
	public GameObject car;
	private Vector2 previousPos = new Vector2 (0, 0);
	public Vector3 initPos;
	private float xForce = 3.5f;
	private Vector3 rb_lPos;
	private Vector3 rb_rPos;
	public Quaternion rot;
	public bool go=false;
	public bool exit = false;
	private bool initialized = false;
	private GoTween anim;		
	private GoKitLite.Tween tween;
	private bool goingup =false;
	// Use this for initialization
	void Start () {
		// Guard so the start pose is recorded only once, even if Start runs again.
		if(initialized) return;
		initialized = true;
		initPos = transform.position;
		rot = transform.rotation;
		rb_lPos = rb_Left.transform.localPosition;
		rb_rPos = rb_Right.transform.localPosition;
	}
	public void reset(){
		transform.position = initPos;
		
		rb_Left.transform.localPosition = rb_lPos;
		rb_Right.transform.localPosition = rb_rPos;
	
		rb_Left.isKinematic = true;
		rb_Left.useGravity = false;
		rb_Right.isKinematic = true;
		rb_Right.useGravity = false;
		rb_Right.transform.parent.gameObject.SetActive(true);
		rb_Left.transform.parent.gameObject.SetActive(true);
		go = false;
		exit = false;
		released = false;
		goingup = false;
		accelerate = false;
		xForce = 3.5f;
		force = 4.0f;
		releaseTime = 0.0f;
	}
	public void animateDown(){
		tween = GoKitLite.instance.positionTo(transform, 3f, 
		                       new Vector3(transform.position.x + 2, transform.position.y - 30, transform.position.z), 0, GoKitLiteEasing.Sinusoidal.EaseInOut);
	}
	public void animateUp(){
		tween = GoKitLite.instance.positionTo(transform, 3f, 
		                       new Vector3(transform.position.x + 20, transform.position.y + 30, transform.position.z), 0, GoKitLiteEasing.Sinusoidal.EaseInOut);
	}
	// Update is called once per frame
	public void Update () {
		if(!released){
			RaycastHit rayHit = new RaycastHit();
			// The ray starts 24 units along world x and reaches at most 35 units along the
			// helicopter's local down axis.
			if(Physics.Raycast(transform.position + new Vector3(24,0,0), -transform.up, out rayHit, 35)){
				GameObject hit = rayHit.collider.gameObject;
				if(hit.GetComponent<MeshCollider>()!=null || hit.GetComponent<BoxCollider>()){
					if(!released){
						Base.GetComponent<BoxCollider>().enabled = false;
						car.GetComponent<CarBody>().cancelSnap();
						// A break force of zero lets the hinge holding the car break under any
						// load, so the car falls free.
						car.hingeJoint.breakForce = 0;
						xForce = 14f;
						released = true;
						releaseTime = Time.time;
						go=true;
						car.rigidbody.AddForce(Vector3.down * 1200f, ForceMode.Acceleration);
					}
					
				}
			}
		}
		// For example, with release at 10 s, the climb starts on the first frame after 11 s, and
		// goingup stops it from restarting every frame.
		if(Time.time - releaseTime > 1.0f && released && !goingup){
			animateUp();
			goingup = true;

		}
		if(Time.time - releaseTime > 3 && released){
			Destroy(gameObject);
		}
	}
	void releaseRopes(){
		rb_Left.isKinematic = false;
		rb_Left.useGravity = true;
		rb_Right.isKinematic = false;
		rb_Right.useGravity = true;
		
	}
}
