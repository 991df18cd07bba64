using UnityEngine;

public class screensnap : MonoBehaviour

{
	public enum snap  //custom list
	{
		TopRight,
		TopLeft,
		TopMiddle,
		BottomRight,
		BottomLeft,
		BottomMiddle,
		MiddleMiddle,
		MiddleLeft,
		MiddleRight
	};

	public Camera OrthographicCamera; //camera used to calculate snap position
	public bool autoInitialise = true; //whether to auto snap the object to the physical location
	public screensnap.snap snappingPosition = screensnap.snap.MiddleMiddle; //where the object is supposed to be
	public float paddingTop; //distance from the position set above
	public float paddingRight;//distance from the position set above
	public float paddingBottom;//distance from the position set above
	public float paddingLeft;//distance from the position set above
    private Vector3 position = new Vector3(); //used to preset the position from the auto call

	void Start()
	{
		// With autoInitialise off, nothing moves until _Start is called from elsewhere.
		if (autoInitialise) _Start();//calls the main snap function when the script is first loaded
	}

	public void _Start() //main snap function
	{
		int height = Screen.height; //get screen height
		int width = Screen.width; //get screen width
		float camOrtho = 0;
		if(OrthographicCamera != null) //if we have an orthorgraphic camera use that
		{	
			camOrtho = OrthographicCamera.orthographicSize;
		}
		else // otherwise use the main camera
		{
			camOrtho = Camera.main.orthographicSize;	
		}	
		// orthographicSize is half the view height in world units, and this scales it by the
		// aspect ratio to get half the width: size 5 on 1920x1080 gives 1920*5/1080 = 8.89.
		float camPixelWidth = (width * camOrtho) / height; //caclulate the x width of the resolution specified
		float zAxis = this.transform.localPosition.z; //get the current z axis position of the object
		switch(snappingPosition) //switch on the snapping position
		{
		case snap.TopRight:
			// Padding always pushes inward: left adds to x, right subtracts, top subtracts from y,
			// bottom adds.
			position = new Vector3(
				camPixelWidth+paddingLeft-paddingRight,
				camOrtho-paddingTop+paddingBottom,
				zAxis
				);
			break;
		case snap.TopLeft:
			position = new Vector3(
				-camPixelWidth+paddingLeft-paddingRight,
				camOrtho-paddingTop+paddingBottom,
				zAxis
				);
			break;
		case snap.TopMiddle:
			position = new Vector3(
				0+paddingLeft-paddingRight,
				camOrtho-paddingTop+paddingBottom,
				zAxis
				);
			break;
		case snap.BottomLeft:
			position = new Vector3(
				-camPixelWidth+paddingLeft-paddingRight,
				-camOrtho-paddingTop+paddingBottom,
				zAxis
				);
			break;
		case snap.BottomMiddle:
			position = new Vector3(
				0+paddingLeft-paddingRight,
				-camOrtho-paddingTop+paddingBottom,
				zAxis
				);
			break;
		case snap.BottomRight:
			position = new Vector3(
				camPixelWidth+paddingLeft-paddingRight,
				-camOrtho-paddingTop+paddingBottom,
				zAxis
				);
			break;
		// The centre position ignores all padding.
		case snap.MiddleMiddle:
			position = new Vector3(
				0,
				0,
				zAxis
				);
			break;	
		case snap.MiddleRight:
			position = new Vector3(
				camPixelWidth+paddingLeft-paddingRight,
				0-paddingTop+paddingBottom,
				zAxis
				);
			break;	
		case snap.MiddleLeft:
			position = new Vector3(
				-camPixelWidth+paddingLeft-paddingRight,
				0-paddingTop+paddingBottom,
				zAxis
				);
			break;	
		}
		// Applied in the parent's local space.
		this.transform.localPosition = position; //apply the position
	}
}
