using UnityEngine;

public class CarFlip : MonoBehaviour {
	public bool collided;
	
	void OnTriggerExit(Collider acollider){
		print ("trigger exit");
	}
	
	void OnTriggerStay(Collider acollider){
		print ("trigger stay");
	}
	
	void OnCollisionEnter(Collision acollider){
		print ("collision enter");
		print(acollider.gameObject.name);
		// Ground is looked up on the hit object's parent; an object without a parent is no ground.
		if(acollider.gameObject.transform.parent != null && acollider.gameObject.transform.parent.gameObject.GetComponent<Ground>() != null){
			print ("collided with the ground. " + acollider.gameObject.name);
		}
	}
}
