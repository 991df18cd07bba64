/*
 * Lets the player drag a bridge end in the editor on a 2.9-unit grid, and on release fills the gap
 * between the two end elements with evenly spaced, hinged joint objects. BridgeElementsArray keeps
 * the two ends at its first and last index with the generated joints between them, and every
 * helper relies on that layout. Mouse down strips the old joints, and each drag step snaps this
 * object's position and asks the EditorLoop on MainLoop to refresh grounds. Mouse up rebuilds in
 * order: clear, instantiate, position, rotate, hinge, then release physics.
 */
using UnityEngine;
using System.Collections.Generic;

public class dragBridge : MonoBehaviour
{

	/// <summary>
	/// Prefab instantiated for each joint; it needs a Rigidbody and a HingeJoint, since the hinge
	/// and kinematics steps use both.
	/// </summary>
	public GameObject BridgeElement;
	private Vector3 screenPoint;
	private Vector3 StartingPos;
	private Vector3 offset;
	private float sizeOfGridBox;
	/// <summary>
	/// Index 0 and the last index are the bridge ends; everything between them is created and
	/// destroyed by this script.
	/// </summary>
	public List<GameObject> BridgeElementsArray = new List<GameObject> ();
	private GameObject ML;
	private GameObject baseStart;
	/// <summary>
	/// Update clears this while this object's parent is the first selected object in EditorLoop,
	/// which blocks pressing and dragging.
	/// </summary>
	public bool enable = true;
	private bool creating;
	private bool deleting;
	private Vector2 previousPos;
	private float padding;
	private float previousDistance;

	void Awake ()
	{
		ML = GameObject.Find ("MainLoop");
		// Grid step in world units; generateBridge uses the same 2.9 as a literal, so the two must
		// change together.
		sizeOfGridBox = 2.9f;
	}

	bool isCreatingElement ()
	{
		return creating;
	}

	void isCreatingElement (bool val)
	{
		creating = val;
	}

	bool isDeletingElement ()
	{
		return deleting;
	}

	void isDeletingElement (bool val)
	{
		deleting = val;
	}

	void OnMouseDown ()
	{
		if (enable) {
			// leftSnap is looked up under the parent, and the drag compares this object's position
			// against it.
			baseStart = this.transform.parent.FindChild ("leftSnap").gameObject;
			StartingPos = this.transform.position;
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			// The grab offset keeps the point under the cursor fixed relative to the object, so it
			// does not jump on the first drag frame; screenPoint.z supplies the depth for the
			// conversion.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
			previousPos = Vector2.zero;
			// Joints are removed on press, so only the two ends remain while dragging.
			emptyBridgePlanks ();
		}
	}

	void Update ()
	{

		if ((ML != null) && (ML.GetComponent<EditorLoop> () != null) && (ML.GetComponent<EditorLoop> ().curSelObjs.Count > 0)) {

			if (ML.GetComponent<EditorLoop> ().curSelObjs [0] != gameObject.transform.parent.gameObject) {
				enable = true;
			} else {
				enable = false;
			}
		}
	}

	void OnMouseDrag ()
	{
		if (enable) {
			Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
			Vector3 baseOldPos = StartingPos;
			// Displacement is measured from the position at mouse down, not from the previous
			// frame, so snapping error never accumulates.
			Vector3 directionVector = curPosition - baseOldPos;
			//makes sure the plank always moves in intergers
			float x = directionVector.x / sizeOfGridBox;
			float y = directionVector.y / sizeOfGridBox;
			float directionVectorX = Mathf.Abs (BridgeElementsArray [0].transform.position.x - BridgeElementsArray [BridgeElementsArray.Count - 1].transform.position.x);
			float directionVectorY = Mathf.Abs (BridgeElementsArray [0].transform.position.y - BridgeElementsArray [BridgeElementsArray.Count - 1].transform.position.y);
			float directionVectorMag = Vector3.Distance (BridgeElementsArray [0].transform.position, BridgeElementsArray [BridgeElementsArray.Count - 1].transform.position) - 13.0f;      //substract the ends of the bridge (6.5 * 2)               
			int numberOfBridgePlanks = 0;


			// Rounds half away from zero to whole grid steps: 4.5 units is 1.55 steps, fraction
			// 0.55, Ceil gives 2, so 5.8 units. -4.5 is -1.55, Floor gives -2, so -5.8. -3.2 is
			// -1.1, Ceil gives -1, so -2.9.
			if (x > 0f) {
				if (getDecimal (x) >= 0.5) //if is same or bigger than 0.5 decimal when moving upwards, push it ahead (to the bigger number)
				{
					x = sizeOfGridBox * (Mathf.Ceil (x));
				} else //else just cut it off (you get the lower number)
				{
					x = sizeOfGridBox * (Mathf.Floor (x));
				}
			} else {
				if (Mathf.Abs (getDecimal (x)) >= 0.5) //when going to negative numbers, we just take the reverse
				{
					x = sizeOfGridBox * (Mathf.Floor (x));
				} else {
					x = sizeOfGridBox * (Mathf.Ceil (x));
				}
			}

			// The same snapping on the vertical axis.
			if (y > 0f) {
				if (getDecimal (y) >= 0.5) {
					y = sizeOfGridBox * (Mathf.Ceil (y));
				} else {
					y = sizeOfGridBox * (Mathf.Floor (y));
				}
			} else {
				if (Mathf.Abs (getDecimal (y)) >= 0.5) {
					y = sizeOfGridBox * (Mathf.Floor (y));
				} else {
					y = sizeOfGridBox * (Mathf.Ceil (y));
				}
			}

			// Keeps the current z so the drag stays in the object's plane.
			this.transform.position = new Vector3 (baseOldPos.x + x, baseOldPos.y + y, this.transform.position.z);

			Vector2 newPos = new Vector2 (x, y);

			if ((directionVectorMag > previousDistance) && (BridgeElementsArray.Count - 2 >= 0)) {
				if ((this.transform.position.x > (baseStart.transform.position.x + 30)) || (Mathf.Abs (this.transform.position.y - baseStart.transform.position.y) > 0)) {
					isCreatingElement (false);

				}
			}

			if ((newPos.x < previousPos.x) || (directionVectorMag < previousDistance)) {
				isDeletingElement (false);
			}

			numberOfBridgePlanks = Mathf.CeilToInt (directionVectorMag / (3.2f) - 2);

			if (!isCreatingElement ()) {
				isCreatingElement (true);
			}

			if (!isDeletingElement ()) {
				isDeletingElement (true);
				if ((BridgeElementsArray.Count - 2) > 0)                                     //avoid deleting itself
				{
				}
			}


			// Kept for the comparisons on the next drag event.
			if (newPos != previousPos) {
				previousPos = newPos;
			}

			if (directionVectorMag != previousDistance) {
				previousDistance = directionVectorMag;
			}

			// Runs on every drag event, so ground objects follow the moving end.
			ML.GetComponent<EditorLoop> ().refreshGroundsPosition ();
		}
	}

	void OnMouseUp ()
	{
		// Each release rebuilds the joints from scratch, whatever was generated before.
		generateBridge ();
	}

	public void generateBridge ()
	{

		clearBridge ();
		// Needs at least two elements; with fewer, the indexing throws.
		float dist = Vector3.Distance (BridgeElementsArray [0].transform.position, BridgeElementsArray [BridgeElementsArray.Count - 1].transform.position);
		float directionX = BridgeElementsArray [0].transform.position.x - BridgeElementsArray [BridgeElementsArray.Count - 1].transform.position.x;
		float directionY = BridgeElementsArray [0].transform.position.y - BridgeElementsArray [BridgeElementsArray.Count - 1].transform.position.y;

		// Example: ends 20 units apart give 20 / 2.9 = 6.9, so 7 joints. refreshBridgePosition
		// then divides the gap by Count - 1 = 8, so the final spacing is 2.5, not 2.9.
		int numberOfJoints = Mathf.CeilToInt (dist / 2.9f);

		Debug.Log ("the number of joints that needs to be inserted is: " + numberOfJoints);
		//for each joint, instantiate in its position, setting the parent to make it a child

		for (int i = 1; i <= numberOfJoints; i++) {
			float pos = 2.9f;
			// Starts 2.9 beyond the element just before the far end, which is the previous joint
			// after the first pass; refreshBridgePosition replaces x and y afterwards.
			Vector3 jointPosition = new Vector3 (BridgeElementsArray [BridgeElementsArray.Count - 2].transform.position.x + pos, BridgeElementsArray [BridgeElementsArray.Count - 1].transform.position.y, 0f);

			GameObject go = (GameObject)(Instantiate (BridgeElement, jointPosition, Quaternion.Euler (Vector3.zero)));
			go.transform.parent = this.transform.parent;
			go.name = "Bridge-joint_" + i;
			// Held kinematic while it is positioned and linked; disableKinematics releases it
			// last.
			go.rigidbody.isKinematic = true;
			go.transform.Rotate (new Vector3 (0, 90f, 0));
			// Inserting before the last index keeps the far end last.
			BridgeElementsArray.Insert (BridgeElementsArray.Count - 1, go);
		}

		refreshBridgePosition ();
		// Rotation uses the final positions, so it must follow refreshBridgePosition;
		// refreshBridgeRotation needs at least one joint, that is, three elements.
		refreshBridgeRotation ();
		refreshBridgeConnectedBodies ();
		disableKinematics ();
	}

	void clearBridge ()
	{
		// Leaves only the two ends; RemoveRange with Count - 2 requires at least two elements.
		for (int i = 1; i < (BridgeElementsArray.Count - 1); i++) {
			Destroy (BridgeElementsArray [i].gameObject);
		}

		BridgeElementsArray.RemoveRange (1, BridgeElementsArray.Count - 2);

		// After the removal, the far end's hinge links straight to index 0.
		refreshBridgeConnectedBodies ();
	}

	void refreshBridgeConnectedBodies ()
	{
		for (int i = 1; i < BridgeElementsArray.Count; i++) {
			// Chains each element to the one before it; index 0 gets no link here, so every later
			// element must carry a HingeJoint.
			BridgeElementsArray [i].GetComponent<HingeJoint> ().connectedBody = BridgeElementsArray [i - 1].rigidbody;
		}
	}

	void refreshJoint ()
	{
		if (BridgeElementsArray.Count != 2) {
			// Places the element before the far end 10 units left of it, at the far end's height
			// and keeping its own z; skipped when only the two ends exist.
			BridgeElementsArray [BridgeElementsArray.Count - 2].transform.position = new Vector3 (BridgeElementsArray [BridgeElementsArray.Count - 1].transform.position.x - 10, BridgeElementsArray [BridgeElementsArray.Count - 1].transform.position.y, BridgeElementsArray [BridgeElementsArray.Count - 2].transform.position.z);
		}
	}

	public float getDecimal (float number)
	{
		// The cast truncates toward zero, so the result keeps the input's sign: 2.7 gives about
		// 0.7 and -2.7 about -0.7, which is why the negative branches in OnMouseDrag use
		// Mathf.Abs.
		int integerPart = (int)number;

		return number - integerPart;
	}

	void disableKinematics ()
	{
		// The ends stay as they are; only the joints become dynamic.
		for (int i = 1; i < BridgeElementsArray.Count - 1; i++) {
			BridgeElementsArray [i].rigidbody.isKinematic = false;
		}
	}

	void refreshBridgeRotation ()
	{
		for (int i = 1; i < (BridgeElementsArray.Count - 2); i++) {
			// Joints up to the third element from the end face the far end.
			BridgeElementsArray [i].transform.LookAt (BridgeElementsArray [BridgeElementsArray.Count - 1].transform);
		}

		// The last joint looks back at its neighbour and is then turned 180 degrees about y, to
		// face away from it.
		BridgeElementsArray [BridgeElementsArray.Count - 2].transform.LookAt (BridgeElementsArray [BridgeElementsArray.Count - 3].transform);
		BridgeElementsArray [BridgeElementsArray.Count - 2].transform.Rotate (0f, 180f, 0f);

	}

	void refreshBridgePosition ()
	{
		
		int numberOfBridgeCenterParts = BridgeElementsArray.Count - 1;
		// The gaps between the elements: with ends at x 0 and 40 and five elements, px is -10, and
		// elements 0 to 3 are set to x 0, 10, 20 and 30, before the far end at 40.
		float px = (BridgeElementsArray [0].transform.position.x - BridgeElementsArray [BridgeElementsArray.Count - 1].transform.position.x) / numberOfBridgeCenterParts;
		float py = (BridgeElementsArray [0].transform.position.y - BridgeElementsArray [BridgeElementsArray.Count - 1].transform.position.y) / numberOfBridgeCenterParts;

		// Element 0 gets its own position back, so only the joints move; the far end is excluded.
		for (int i = 0; i < (BridgeElementsArray.Count - 1); i++) {
			BridgeElementsArray [i].transform.position = new Vector3 (BridgeElementsArray [0].transform.position.x - (px * i), 
                                                                     BridgeElementsArray [0].transform.position.y - (py * i),                                                                    BridgeElementsArray [i].transform.position.z);
		}


		//elements aren't at the exact position since we're checking mid point but the colliders which are in the front
		foreach (GameObject element in BridgeElementsArray) {
			// Translate defaults to local space, so this lifts each element along its own up axis;
			// the ends are lifted too, again on every call.
			element.transform.Translate (new Vector3 (0f, 0.1f, 0f));
		}

	}

	void emptyBridgePlanks ()
	{
		for (int i = 1; i < BridgeElementsArray.Count - 1; i++) {
			// Unlike clearBridge, this does not relink the hinges; generateBridge relinks them on
			// release.
			Object.Destroy (BridgeElementsArray [i]);
		}

		// Guarded so that a list of two or fewer elements is left untouched.
		if (BridgeElementsArray.Count > 2) {
			BridgeElementsArray.RemoveRange (1, BridgeElementsArray.Count - 2);
		}
	}

}
