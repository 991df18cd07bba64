/*
 * Turns targetItem with single-finger swipes and shows its Euler angles on screen. OnGUI reparses
 * two text fields into the rotation rates on each GUI pass. FixedUpdate acts only while exactly
 * one finger is down: it rotates the target when that finger moves and records a release velocity
 * when it lifts.
 */
using UnityEngine;

public class touchRotate : MonoBehaviour {

	public GameObject targetItem;
	public Camera GUICamera;
	LayerMask layerMask = 260;
	
	public float rotationRateX = 1;
	public float rotationRateY = 1;
	float X=0;
	public string stringToEdit;
	public float loackRotaionX=45;
	bool wasRotating=false;
	float rotateVelocityX = 0f;
	float rotateVelocityY = 0f;
	public string stringToEdit2 = "0.1";
	
	RaycastHit hit ;
	
	void OnGUI()
	{
		// float.TryParse writes 0 when the text does not parse, which stops turning about that
		// axis; a parsed value replaces the inspector rate on every pass.
		stringToEdit = GUI.TextField (new Rect (10, 10, 200, 20), stringToEdit, 25);
		float.TryParse(stringToEdit,out rotationRateX);
		stringToEdit2 = GUI.TextField (new Rect (10, 35, 200, 20), stringToEdit2, 25);
		float.TryParse(stringToEdit2,out rotationRateY);
		
		GUI.Label(new Rect(230, 10, 300, 20), ""+targetItem.transform.rotation.eulerAngles.x);
		GUI.Label(new Rect(230, 35, 300, 20), ""+targetItem.transform.rotation.eulerAngles.y);
		GUI.Label(new Rect(230, 60, 300, 20), ""+targetItem.transform.rotation.eulerAngles.z);
		
		GUI.Label(new Rect(230, 85, 300, 20), ""+X);
		if (GUI.Button(new Rect(10, 60, 50, 30), "Reset Position"))
		{
		}
	}
	
	void FixedUpdate()
	{
		
		if(Input.touchCount > 0 )
		{
			Touch rotate = Input.GetTouch(0);
			Ray ray = GUICamera.ScreenPointToRay(rotate.position);
			
			if(Input.touchCount == 1) 
			{
				if(rotate.phase == TouchPhase.Began) 
				{
				}
				if(rotate.phase == TouchPhase.Moved) 
				{
					
					// A vertical swipe turns the target about x, and a horizontal swipe turns it
					// about y with the sign flipped. Past 45 degrees x only turns back; below 0 it reads 270
					// to 360, which is not past 45.
					X = rotate.deltaPosition.y * rotationRateX;
					if(targetItem.transform.rotation.eulerAngles.x > 45f && targetItem.transform.rotation.eulerAngles.x < 180f && X > 0f)
					{
						X= 0f;
					}

					// With rates 1 and 0.1, a delta of (12, 4) pixels turns 4 degrees about world
					// x and -1.2 degrees about world y.
					targetItem.transform.Rotate(X, (-rotate.deltaPosition.x*rotationRateY), 0, Space.World);
				}
				if(rotate.phase == TouchPhase.Ended) 
				{
					// Only a final move of at least 10 pixels sets a velocity, in pixels per
					// second: 20 pixels over 0.02 s gives 1000.
					if(Mathf.Abs(rotate.deltaPosition.x) >= 10f)
					{
						rotateVelocityX = rotate.deltaPosition.x/rotate.deltaTime;
					}
					if(Mathf.Abs(rotate.deltaPosition.y) >= 10f)
					{
						rotateVelocityY = rotate.deltaPosition.y/rotate.deltaTime;
					}
				}
				
			}
			
		}
	}
	
	
}
