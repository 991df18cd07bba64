using UnityEngine;

/// <summary>
/// Grid-snapped dragging of an editor piece, by mouse drag or by a single touch.
/// </summary>
[RequireComponent (typeof(SphereCollider))]
public class sliderDragScript : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 StartingPos = new Vector3();
	/// <summary>
	/// Stays 10 unless the game is in Testing mode, which takes EditorLoop's grid size.
	/// </summary>
	private float sizeOfGridBox = 10f;
	private Vector3 offset;
	GameObject ML;
	private bool isTesting;
	private bool isReleased = true;
	private Ray raym;
	private RaycastHit hitm;
	private new Camera camera;
	private bool isDraging = false;
	private bool isPressed = false;
	
	void Awake(){
		// Needs an object named "MainLoop" with a gameManager, or the call below throws.
		ML = GameObject.Find("MainLoop");
		//allow pieces to be draggable when in testing only
		if(ML.GetComponent<gameManager>().Testing())
		{
			isTesting = true;
			sizeOfGridBox = ML.GetComponent<EditorLoop>().sizeOfGridBox;
		}
	}
	
	void OnMouseDown(){
		//cache starting position for future bounce back
		StartingPos = transform.position;
		
		// Convert world position to screen position.
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		
		//screen point needs to update so only once, hence the doubled calling of Camera.main.WorldToScreenPoint
		//(which is not really expensive anyway)
		offset = gameObject.transform.position -
			Camera.main.ScreenToWorldPoint(new Vector3(
            Input.mousePosition.x,
            Input.mousePosition.y,
            screenPoint.z));
	}
	
	void Update () {
		//when there is only one touch at the moment
		if (Input.touchCount == 1)
				{
		
						// Touch Start
						if (Input.GetTouch (0).phase == TouchPhase.Began) {
				
								raym = new Ray ();
				
								hitm = new RaycastHit ();
				//get GUI camera
								camera = GameObject.Find("GUICamera").camera;
								// The Moved branch relies on this camera, so it has to be set by a
								// Began touch first.
								raym = camera.ScreenPointToRay (Input.GetTouch (0).position);
                                //only this object may be dragged, and the camera stops moving while it is
								if (Physics.Raycast (raym, out hitm)) {
										if (hitm.transform.gameObject == this.gameObject) {
												isPressed = true;
												camera.GetComponent<CameraManager>().enableMovement = false;
										} else {
												isPressed = false;
										}
								}

								print ("the ground bridge has been hit");
						}
				}
		

		if (Input.touchCount == 1){
			if (Input.GetTouch (0).phase == TouchPhase.Moved && isPressed) {
				print ("I moved");
				//where to follow
				var screenPoint = new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y , this.screenPoint.z );

				//translate that point to a new dimension
				var position = camera.ScreenToWorldPoint (screenPoint) + this.offset;
				var startingPos = this.StartingPos;

				
				
				//take this vector, convert it to be myultiples of sizeOfGridBox, check wich edge of a box is nearer and snap it to that edge only if it has shifted SIGNIFICANTLY
                //or it will quiver
                    var convertedVec = position - startingPos;
                //x direction
                    var convertedVecx = convertedVec.x / sizeOfGridBox;
                    var convertedVecy = convertedVec.y / sizeOfGridBox;

                    var x4Pos = 0.0f;
                    var y4Pos = 0.0f;
                //go positive or negative
                    if (convertedVecx > 0)
                    {
                        x4Pos = getDecimal(convertedVecx) >= 0.5 ? sizeOfGridBox * Mathf.Ceil(convertedVecx) : sizeOfGridBox * Mathf.Floor(convertedVecx);
                    }
                    else
                    {
                        x4Pos = Mathf.Abs(getDecimal(convertedVecx)) >= 0.5 ? sizeOfGridBox * Mathf.Floor(convertedVecx) : sizeOfGridBox * Mathf.Ceil(convertedVecx);
                    }

                    if (convertedVecy > 0)
                    {
                        y4Pos = getDecimal(convertedVecy) >= 0.5 ? sizeOfGridBox * Mathf.Ceil(convertedVecy) : sizeOfGridBox * Mathf.Floor(convertedVecy);
                    }
                    else
                    {
                        y4Pos = Mathf.Abs(getDecimal(convertedVecy)) >= 0.5 ? sizeOfGridBox * Mathf.Floor(convertedVecy) : sizeOfGridBox * Mathf.Ceil(convertedVecy);
                    }

                    transform.position = new Vector3(startingPos.x + x4Pos, startingPos.y + y4Pos, transform.position.z);
                    // Other pieces are refreshed after every snapped move.
                    ML.GetComponent<EditorLoop>().refreshGroundsPosition();
			}
		}


		if (Input.touchCount == 1){
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
                            if (isPressed) camera.GetComponent<CameraManager>().enableMovement = true;
                            isPressed = false;
                            print ("I ended");
			}
			
		}
		
		// Needs a sibling named "leftSnap"; it and this piece are hidden while EditorLoop is
		// testing.
		if(isTesting){
			if(ML.GetComponent<EditorLoop>().Testing()){
                this.transform.parent.FindChild("leftSnap").transform.GetComponent<MeshRenderer>().enabled = false;
				this.transform.GetComponent<MeshRenderer>().enabled = false;
			}else{
                this.transform.parent.FindChild("leftSnap").transform.GetComponent<MeshRenderer>().enabled = true;
                this.transform.GetComponent<MeshRenderer>().enabled = true;
			}
		}
	}
	
	void OnMouseDrag() {
        //where to follow
        var screenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z);

        //translate that point to a new dimension
        var position = Camera.main.ScreenToWorldPoint(screenPoint) + this.offset;
        var startingPos = this.StartingPos;



        //take this vector, convert it to be myultiples of sizeOfGridBox, check wich edge of a box is nearer and snap it to that edge only if it has shifted SIGNIFICANTLY
        //or it will quiver
        var convertedVec = position - startingPos;
        //x direction
        var convertedVecx = convertedVec.x / sizeOfGridBox;
        var convertedVecy = convertedVec.y / sizeOfGridBox;

        var x4Pos = 0.0f;
        var y4Pos = 0.0f;
        //go positive or negative
        if (convertedVecx > 0)
        {
            x4Pos = getDecimal(convertedVecx) >= 0.5 ? sizeOfGridBox * Mathf.Ceil(convertedVecx) : sizeOfGridBox * Mathf.Floor(convertedVecx);
        }
        else
        {
            x4Pos = Mathf.Abs(getDecimal(convertedVecx)) >= 0.5 ? sizeOfGridBox * Mathf.Floor(convertedVecx) : sizeOfGridBox * Mathf.Ceil(convertedVecx);
        }

        if (convertedVecy > 0)
        {
            y4Pos = getDecimal(convertedVecy) >= 0.5 ? sizeOfGridBox * Mathf.Ceil(convertedVecy) : sizeOfGridBox * Mathf.Floor(convertedVecy);
        }
        else
        {
            y4Pos = Mathf.Abs(getDecimal(convertedVecy)) >= 0.5 ? sizeOfGridBox * Mathf.Floor(convertedVecy) : sizeOfGridBox * Mathf.Ceil(convertedVecy);
        }

        transform.position = new Vector3(startingPos.x + x4Pos, startingPos.y + y4Pos, transform.position.z);
        ML.GetComponent<EditorLoop>().refreshGroundsPosition();
        
    }

    /// <summary>
    /// The fraction keeps the sign of the input, because the cast cuts toward zero: 2.7 gives 0.7
    /// and -1.3 gives -0.3.
    /// </summary>
    public float getDecimal(float number)
    {
        // Separating the decimal part using type cast
        int intPart = (int)number;

        // Separating the decimal part by subtracting
        // integer part from the original number
        return number - intPart;
    }
}
