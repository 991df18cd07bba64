/*
 * Handles the level editor's pointer and key input: raycast clicks pick objects into the
 * selection, held presses drag them, and a mouse release ends a drag. When a drag ends, a newly
 * created object is filed into its category list, and a moved piece is reordered or relinked.
 * Ground pieces are kept in order in groundArray, and refreshGroundsPosition places them by that
 * order. Air pieces form chains through their Ground parent and child links, and
 * refreshAirGroundsPosition lays each chain end to end. The methods share the drag and creation
 * flags, creationtmp, curSelObjs, curSelObj, objectselected, dragBoolOnce and initMousePos.
 * detectRelease clears the drag state after every drag, so the next press starts fresh.
 */
using UnityEngine;
using System;
using UnityArabicSupport;

public partial class EditorLoop : gameManager {
	
	/// <summary>
	/// Outside test mode, this acts on a left-button release that is not over a GUI control
	/// (hotControl is 0), and on the Delete, F and D keys. In test mode only R does anything.
	/// </summary>
	private void detectRelease(){
		if (!isTesting){
			if (Input.GetMouseButtonUp(0) && GUIUtility.hotControl == 0) {
				Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// Only x and y of this point are read below: the ground search measures distance
				// in the x-y plane and the side test compares x, so the z value does not affect
				// the result.
				mousePosition.z = 50;
				if (draging () && creating ()) {
					if (getDragginType () == "ground") {
						// A new ground piece goes next to the nearest piece. For example, if the
						// nearest piece is at index 3 and the pointer is right of its middle, the
						// new piece is inserted at 4. insertObjectIntoGroundArray then refreshes
						// every position along the chain.
						GameObject gm = getClosestGround (mousePosition);
						int index = getClosestIndexRightOrLeftForGround (gm, mousePosition, getObjIndex (gm, groundArray));
						insertObjectIntoGroundArray (creationtmp, index);
					}
					if (getDragginType () == "enemy") {
						// Objects outside the ground chain are only appended to their list; their
						// order in the list does not set their position.
						insertObjectIntoArray (creationtmp, enemyArray);
					}
					if (getDragginType () == "collectibles") {
						insertObjectIntoArray (creationtmp, collectablesArray);

					}
					if (getDragginType () == "obstacles") {
						insertObjectIntoArray (creationtmp, obstaclesArray);
					}
					if (getDragginType () == "decoration") {
						insertObjectIntoArray (creationtmp, decorationArray);

					}
					if (getDragginType () == "air") {
						// After the Add, airArray[Count - 1] is creationtmp. The loop links it to
						// every other piece, each skipped by name, that touches it.
						insertObjectIntoArray (creationtmp, airArray);
						for (int i = 0; i < airArray.Count; i++) {
							if (airArray [i].name != creationtmp.name) {
								//creating from right
								if (Vector3.Distance (airArray [i].transform.FindChild ("rightSnap").transform.position, creationtmp.transform.position) <= 0.5f) {
									airArray [airArray.Count - 1].GetComponent<Ground> ().setLinkedAirGroundParent (airArray [i].gameObject);
									airArray [i].gameObject.GetComponent<Ground> ().setLinkedAirGroundChild (airArray [airArray.Count - 1]);
								}
								//creating from left
								if (Vector3.Distance (airArray [i].transform.position, airArray [airArray.Count - 1].transform.FindChild ("rightSnap").transform.position) <= 0.5f) {
									airArray [i].GetComponent<Ground> ().setLinkedAirGroundParent (airArray [airArray.Count - 1]);
									airArray [airArray.Count - 1].GetComponent<Ground> ().setLinkedAirGroundChild (airArray [i]);
								} //creating in the middle
								// The new piece was dropped onto an existing piece. If that piece
								// has exactly one link, the new piece is put before it. If it has
								// both links, the new piece is spliced between it and its parent.
								// A piece with no links is left as it is.
								if (Vector3.Distance (airArray [i].transform.position, creationtmp.transform.position) <= 0.5f) {
									if (airArray [i].GetComponent<Ground> ().getLinkedAirGroundParent () == null && airArray [i].GetComponent<Ground> ().getLinkedAirGroundChild () != null || airArray [i].GetComponent<Ground> ().getLinkedAirGroundParent () != null && airArray [i].GetComponent<Ground> ().getLinkedAirGroundChild () == null) {
										airArray [airArray.Count - 1].GetComponent<Ground> ().setLinkedAirGroundChild (airArray [i].gameObject);
										airArray [i].GetComponent<Ground> ().setLinkedAirGroundParent (airArray [airArray.Count - 1].gameObject);

										// Laying the chain out again from the new piece pushes the
										// piece it landed on, and every piece after it, to the
										// right of the new piece.
										refreshAirGroundsPosition (airArray [airArray.Count - 1].gameObject);
									}
									
									else if (airArray [i].GetComponent<Ground> ().getLinkedAirGroundParent () != null && airArray [i].GetComponent<Ground> ().getLinkedAirGroundChild () != null) {
										GameObject oldParent = airArray [i].GetComponent<Ground> ().getLinkedAirGroundParent ();
										airArray [i].GetComponent<Ground> ().setLinkedAirGroundParent (airArray [airArray.Count - 1].gameObject);
										oldParent.GetComponent<Ground> ().setLinkedAirGroundChild (airArray [airArray.Count - 1].gameObject);
										airArray [airArray.Count - 1].GetComponent<Ground> ().setLinkedAirGroundParent (oldParent.gameObject);
										airArray [airArray.Count - 1].GetComponent<Ground> ().setLinkedAirGroundChild (airArray [i].gameObject);
										refreshAirGroundsPosition (airArray [airArray.Count - 1].gameObject);
										

									}
									
								}
							}
						}
						
						
					}
					if (getDragginType () == "stunts") {
						insertObjectIntoArray (creationtmp, stuntsArray);
					}
					if (getDragginType () == "nature") {
						insertObjectIntoArray (creationtmp, natureArray);
					}
				}
				// An existing object was dragged rather than created.
				if (draging () && !creating ()) {
					if (getDragginType () == "ground") {
						// The index is found with the dragged piece left out of the search.
						// updateGroundPosition corrects the index for the piece's own removal from
						// the list.
						int i = seperatorHelperIndex ();
						updateGroundPosition (creationtmp, i);
						refreshGroundsPosition ();
					}
					if (getDragginType () == "air") {
						// The links are read before any change, and they choose which of the four
						// cases below runs.
						GameObject parent = creationtmp.GetComponent<Ground> ().linkedAirParent;
						GameObject child = creationtmp.GetComponent<Ground> ().linkedAirChild;
						
						// For the first piece of a chain, no links are changed.
						if (parent == null && child != null) {
							Debug.Log ("dragging a first one");
							
							
							
						}
						
						if (parent != null && child != null) {
							Debug.Log ("dragging a middle one");
							// When nothing touches either end, curSelObj is cut from both
							// neighbours. Those two neighbours are not joined to each other.
							if (isAirMovedToVoid (creationtmp)) {
								Debug.Log ("its in void");
								unlinkAir (curSelObj);
								
								
							} else {
								Debug.Log ("probably it intersects");
								// a is the piece whose left end is at this piece's right snap. b
								// is the piece whose right snap is at this piece's left end.
								GameObject a = getIntersectAirFromRight (curSelObj);
								GameObject b = getIntersectAirFromLeft (curSelObj);
								
								bool done = false;
								// The piece is linked between a and b only when a has no parent
								// and b has no child. Otherwise the chain is laid out again from
								// the piece's old parent, which pulls the piece back into its old
								// place.
								if (a != null && b != null) {
									Debug.Log ("it intersect with both");
									
									if (a.GetComponent<Ground> ().getLinkedAirGroundParent () == null && b.GetComponent<Ground> ().getLinkedAirGroundChild () == null) {
										unlinkAir (creationtmp);
										creationtmp.GetComponent<Ground> ().setLinkedAirGroundChild (a);
										creationtmp.GetComponent<Ground> ().setLinkedAirGroundParent (b);	
										a.GetComponent<Ground> ().setLinkedAirGroundParent (creationtmp);
										b.GetComponent<Ground> ().setLinkedAirGroundChild (creationtmp);	
										
									} else {
										
										refreshAirGroundsPosition (creationtmp.GetComponent<Ground> ().getLinkedAirGroundParent ());
										
									}
									done = true;
									
								}
								// The piece is linked before a only when a has no parent.
								if (a != null && b == null) {
									Debug.Log ("it intersect only in right");
									if (a.GetComponent<Ground> ().getLinkedAirGroundParent () == null) {
										unlinkAir (creationtmp);
										creationtmp.GetComponent<Ground> ().setLinkedAirGroundChild (a);
										a.GetComponent<Ground> ().setLinkedAirGroundParent (creationtmp);	
									} else {
										
										refreshAirGroundsPosition (creationtmp.GetComponent<Ground> ().getLinkedAirGroundParent ());
										
									}
									done = true;
									
								}
								
								// The piece is linked after b only when b has no child.
								if (a == null && b != null) {
									Debug.Log ("it intersect only in left");
									if (b.GetComponent<Ground> ().getLinkedAirGroundChild () == null) {
										unlinkAir (creationtmp);
										creationtmp.GetComponent<Ground> ().setLinkedAirGroundParent (b);
										b.GetComponent<Ground> ().setLinkedAirGroundChild (creationtmp);
									} else {
										refreshAirGroundsPosition (creationtmp.GetComponent<Ground> ().getLinkedAirGroundParent ());
									}
									done = true;
								}
								
								// When no case above applied, the piece is snapped back beside its
								// parent.
								if (!done) {
									Debug.LogWarning ("! this action is not doable...sorry :( ");
									
									refreshAirGroundsPosition (creationtmp.GetComponent<Ground> ().getLinkedAirGroundParent ());
									
								}
								
								
								
								
								
								
							}
						}
						
						// For the last piece of a chain, dropping it in empty space cuts only its
						// link to its parent.
						if (parent != null && child == null) {
							Debug.Log ("dragging the last one");
							if (isAirMovedToVoid (curSelObj)) {
								Debug.Log ("its in void");
								unlinkAirFromItsParent (curSelObj);
								
							} else {
								GameObject a = getIntersectAirFromRight (curSelObj);
								GameObject b = getIntersectAirFromLeft (curSelObj);
								
								bool done = false;
								if (a != null && b != null) {
									Debug.Log ("it intersect with both");
									
									if (a.GetComponent<Ground> ().getLinkedAirGroundParent () == null && b.GetComponent<Ground> ().getLinkedAirGroundChild () == null) {
										unlinkAir (creationtmp);
										creationtmp.GetComponent<Ground> ().setLinkedAirGroundChild (a);
										creationtmp.GetComponent<Ground> ().setLinkedAirGroundParent (b);	
										
										a.GetComponent<Ground> ().setLinkedAirGroundParent (creationtmp);
										b.GetComponent<Ground> ().setLinkedAirGroundChild (creationtmp);
										
										
									} else {
										refreshAirGroundsPosition (creationtmp.GetComponent<Ground> ().getLinkedAirGroundParent ());
									}
									done = true;
									
								}
								if (a != null && b == null) {
									Debug.Log ("it intersect only in right");
									if (a.GetComponent<Ground> ().getLinkedAirGroundParent () == null) {
										unlinkAir (creationtmp);
										creationtmp.GetComponent<Ground> ().setLinkedAirGroundChild (a);
										a.GetComponent<Ground> ().setLinkedAirGroundParent (creationtmp);	
									} else {
										
										refreshAirGroundsPosition (creationtmp.GetComponent<Ground> ().getLinkedAirGroundParent ());
										
									}
									done = true;
									
								}
								
								if (a == null && b != null) {
									Debug.Log ("it intersect only in left");
									if (b.GetComponent<Ground> ().getLinkedAirGroundChild () == null) {
										unlinkAir (creationtmp);
										creationtmp.GetComponent<Ground> ().setLinkedAirGroundParent (b);
										b.GetComponent<Ground> ().setLinkedAirGroundChild (creationtmp);
									} else {
										refreshAirGroundsPosition (creationtmp.GetComponent<Ground> ().getLinkedAirGroundParent ());
									}
									done = true;
								}
								
								if (!done) {
									Debug.LogWarning ("! this action is not doable...sorry :( ");
									
									refreshAirGroundsPosition (creationtmp.GetComponent<Ground> ().getLinkedAirGroundParent ());
									
								}
								
								
								
								
							}
						}
						
						// An unlinked piece dropped in empty space keeps no links and stays where
						// it was dropped.
						if (parent == null && child == null) {
							Debug.Log ("dragging empty none linked one");
							if (isAirMovedToVoid (curSelObj)) {
								Debug.Log ("its in void");
								
								
								
							} else {
								Debug.Log ("it probably intersect");
								GameObject a = getIntersectAirFromRight (curSelObj);
								GameObject b = getIntersectAirFromLeft (curSelObj);
								
								bool done = false;
								if (a != null && b != null) {
									Debug.Log ("it intersect with both");
									
									if (a.GetComponent<Ground> ().getLinkedAirGroundParent () == null && b.GetComponent<Ground> ().getLinkedAirGroundChild () == null) {
										unlinkAir (creationtmp);
										creationtmp.GetComponent<Ground> ().setLinkedAirGroundChild (a);
										creationtmp.GetComponent<Ground> ().setLinkedAirGroundParent (b);	
										a.GetComponent<Ground> ().setLinkedAirGroundParent (creationtmp);
										b.GetComponent<Ground> ().setLinkedAirGroundChild (creationtmp);	
									} else {
										
										
										refreshAirGroundsPosition (creationtmp.GetComponent<Ground> ().getLinkedAirGroundParent ());
										
									}
									done = true;
									
								}
								if (a != null && b == null) {
									Debug.Log ("it intersect only in right");
									// The piece had no links when the case was chosen, so it is
									// linked to a without calling unlinkAir first.
									if (a.GetComponent<Ground> ().getLinkedAirGroundParent () == null) {
										
										creationtmp.GetComponent<Ground> ().setLinkedAirGroundChild (a);
										
										a.GetComponent<Ground> ().setLinkedAirGroundParent (creationtmp);	
									} else {
										
										// If a already has a parent, only a warning is logged and
										// the piece stays where it was dropped.
										Debug.LogWarning ("! this action is not doable...sorry :( ");
										
									}
									done = true;
									
								}
								
								if (a == null && b != null) {
									Debug.Log ("it intersect only in left");
									if (b.GetComponent<Ground> ().getLinkedAirGroundChild () == null) {
										unlinkAir (creationtmp);
										creationtmp.GetComponent<Ground> ().setLinkedAirGroundParent (b);
										
										b.GetComponent<Ground> ().setLinkedAirGroundChild (creationtmp);
										
									} else {
										Debug.LogWarning ("! this action is not doable...sorry :( ");
									}
									done = true;
								}
								
								if (!done) {
									Debug.LogWarning ("! this action is not doable...sorry :( ");
									
									// No link was set in this case, so the parent is still null
									// and refreshAirGroundsPosition does nothing.
									refreshAirGroundsPosition (creationtmp.GetComponent<Ground> ().getLinkedAirGroundParent ());
									
								}
								
								
							}
						}
						
						
					}
				}
				// Every drag, created or moved, ends here. The flags and creationtmp are cleared,
				// and the separator marker is parked at 999 on each axis, far from the level.
				if (draging ()) {
					creating (false);
					draging (false);
					setDragginType (null);
					creationtmp = null;
					Seperator.transform.position = new Vector3 (999, 999, 999);
				
				}
				
				
				
			}
			
			// Delete and F act only when something is selected. D acts when the key is released.
			if (Input.GetKeyDown (KeyCode.Delete) && curSelObjs.Count > 0) {
				deleteObjs ();	
			}
			if (Input.GetKeyDown (KeyCode.F) && curSelObjs.Count > 0) {
				flipGrounds ();	
			}
			if (Input.GetKeyUp (KeyCode.D)) {
				if (curSelObjs.Count > 0) {
					duplicateObject ();	
				} else {
					Debug.Log ("You must select at least one to duplicate it");
				}
			}
		} else {		
			// While testing, R resets the car.
			if(Input.GetKeyUp(KeyCode.R)){
				resetCar();
			}
		}
	}
	/// <summary>
	/// Only acts while the collectables category is active. Each selected object is copied 5 units
	/// higher and added to collectablesArray. The selection is cleared in every case, so with other
	/// categories the selection is simply lost.
	/// </summary>
	void duplicateObject(){
		foreach (GameObject obj in curSelObjs){
			if(isCollectablesActive()){
				GameObject copy = (GameObject)Instantiate(obj, new Vector3(obj.transform.position.x,obj.transform.position.y+5,obj.transform.position.z), Quaternion.identity);
				collectablesArray.Add(copy);
			}
		}
		curSelObjs.Clear ();
	}
	
	
	
	
	
	/// <summary>
	/// A plain click, with no drag, no creation and no test running, selects what the ray hits, or
	/// clears the selection when it hits nothing. A collider's parent is treated as the level
	/// object.
	/// </summary>
	private void detectObjectSelection(){
		
		if (Input.GetMouseButtonUp(0) && GUIUtility.hotControl == 0 && !draging() && !creating()&& !isTesting) {
			Ray ray = new Ray ();
			RaycastHit hit = new RaycastHit ();
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) {
				if(hit.collider.transform.parent != null){
					// The start line, the end line, the named platform and sphere colliders are
					// not selected this way. SphereCollider is compared to false through Unity's
					// conversion of a missing component to false.
					if (hit.collider.transform.parent.name != "startLine" && hit.collider.transform.parent.name != "endLine" && hit.collider.transform.parent.name != "Apta_Tower_Platform" && hit.collider.GetComponent<SphereCollider>()== false) {	
						updateSelectedObj (hit.collider.transform.parent.gameObject);
						if (hit.collider.transform.parent.GetComponent<BuildingBlock> () != null) {
							isPropertyVisible = true;
						} else {
							isPropertyVisible = false;
						}
						
					}else if(hit.collider.transform.parent.GetComponent<Snowball>() != null){
						Debug.Log("this is the ice |"+hit.collider.transform.parent.name);
						
						updateSelectedObj(hit.collider.transform.parent.gameObject);
					}
					
				}else{
					Debug.Log(hit.collider.name);
					// A collider without a parent is itself the level object, and the property
					// panel is shown for it.
					updateSelectedObj(hit.collider.gameObject);
					isPropertyVisible = true;
				}
			}
			else{
				updateSelectedObj(null);
			}
		}
	}
	
	/// <summary>
	/// While the left button is held, the first frame records the start point and checks whether
	/// the press began on a selected object. Once the pointer moves far enough, drag mode starts
	/// and the selected objects follow the pointer each frame.
	/// </summary>
	private void detectInputDrag () {
		if (isLeftMouseDown) {
			if(dragBoolOnce){

				if(Input.touchCount > 0){
					// With touch input, the first touch gives the start point.
					initMousePos= Input.GetTouch(0).position;
				}
				else{
					// With mouse input the start point is where the mouse went down.
					initMousePos = Input.mousePosition;
				}
				dragBoolOnce = false;
				
				Ray ray = new Ray ();
				RaycastHit hit = new RaycastHit ();
				ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.transform.parent != null) {
						if (hit.collider.transform.parent.name != "startLine" && hit.collider.transform.parent.name != "endLine" && hit.collider.transform.parent.name != "Apta_Tower_Platform") {
							
							// Only objects already in the selection can be dragged. A hit on an
							// unselected object leaves objectselected at the false value set at
							// the last release.
							if (isInSelection (hit.collider.transform.parent.gameObject)) {
								
								objectselected = true;
							} else {
								Debug.Log ("it is not in the selection");
							}
							
						}
					} else {
						
						if (isInSelection (hit.collider.gameObject)) {
							
							objectselected = true;
						} else {
							Debug.Log ("it is not in the selection |" + hit.collider.name);
						}
						
					}
				} else {
					objectselected = false;
					
				}
				
			}
			
			if (objectselected) {
				// The threshold uses the absolute value of dx + dy. For example, dx 8 and dy 5
				// give 13, which starts a drag, while dx 20 and dy −20 give 0, which does not.
				if (Mathf.Abs (Input.mousePosition.x - initMousePos.x + Input.mousePosition.y - initMousePos.y) > 10) {
					// Moving the start point to 99999 makes the difference huge on every later
					// frame, so the drag goes on without testing the threshold again.
					initMousePos.x= initMousePos.y = 99999;
					creating (false);
					draging (true);
					camManager.enableMovement = false; // freeze camera manager stuff work while dragging 
					Vector3 pos = Input.mousePosition;
					// The screen point is projected at a depth equal to the camera's distance from
					// z = 0.
					pos.z = Mathf.Abs ( Camera.main.transform.position.z);
					Vector3 worldPos = Camera.main.ScreenToWorldPoint (pos);
					
					// dragging curSelObjs
					if (isGroundActive() && curSelObjs.Count>0) {
						// Only the first selected ground piece follows the pointer. Its place in
						// the chain is settled on release.
						curSelObjs [0].transform.position = worldPos;
					}
					
					if (isAirGroundActive() && curSelObjs.Count==1) {
						// Only a single selected air piece is moved, and its position comes from
						// calculateGridPosition.
						curSelObjs[0].transform.position = calculateGridPosition(curSelObjs[0]);
					}
					
					if (isDecorationActive()&& curSelObjs.Count>0) {
						for(int i=0;i<curSelObjs.Count;i++){
							// Subtracting gap[i] keeps each object at its own offset from the
							// pointer, so a group moves together. gap needs at least as many
							// entries as curSelObjs.
							curSelObjs [i].transform.position = new Vector3(worldPos.x-gap[i].x,worldPos.y-gap[i].y, curSelObjs[i].transform.position.z);
						}
					}
					if (isEnemiesActive()&& curSelObjs.Count>0) {
						for(int i=0;i<curSelObjs.Count;i++){
							curSelObjs [i].transform.position = new Vector3(worldPos.x-gap[i].x,worldPos.y-gap[i].y, curSelObjs[i].transform.position.z);
						}
					}
					if (isCollectablesVisible&& curSelObjs.Count>0) {
						for(int i=0;i<curSelObjs.Count;i++){
							curSelObjs [i].transform.position = new Vector3(worldPos.x-gap[i].x,worldPos.y-gap[i].y, curSelObjs[i].transform.position.z);
						}
					}
					if (isObstaclesActive()&& curSelObjs.Count>0) {
						for(int i=0;i<curSelObjs.Count;i++){
							curSelObjs [i].transform.position = new Vector3(worldPos.x-gap[i].x,worldPos.y-gap[i].y, curSelObjs[i].transform.position.z);
						}
					}
					if (isStuntsActive()&& curSelObjs.Count>0) {
						for(int i=0;i<curSelObjs.Count;i++){
							curSelObjs [i].transform.position = new Vector3(worldPos.x-gap[i].x,worldPos.y-gap[i].y, curSelObjs[i].transform.position.z);
						}
					}
					if (isNatureActive()&& curSelObjs.Count>0) {
						for(int i=0;i<curSelObjs.Count;i++){
							curSelObjs [i].transform.position = new Vector3(worldPos.x-gap[i].x,worldPos.y-gap[i].y, curSelObjs[i].transform.position.z);
						}
					}
					
					
					
			
					
					
				}
			}
		}
		
		
		
		
		
		// On release, a dragged ground piece is reordered as in detectRelease. dragBoolOnce is
		// reset so the next press records a new start point, and camera movement is turned back
		// on.
		if (Input.GetMouseButtonUp(0) && GUIUtility.hotControl == 0) {
			Debug.Log("we have a release");
			if(objectselected){
				if (isGroundActive() && draging()) {
					int i = seperatorHelperIndex ();
					updateGroundPosition (curSelObjs[0].gameObject, i);
					refreshGroundsPosition ();
				}
				
				if (isDecorationActive() && draging()) {
					Debug.Log("releasing a decoration object :)");
					
				}
			}
			
			
			
			dragBoolOnce = true;
			
			objectselected = false;
			
			camManager.enableMovement = true;
		}

		
	}
	
	
	
	/// <summary>
	/// A non-null object is toggled in or out of the selection when its category is visible. The
	/// category is found by getObjectType. A ground pick sets curSelType but not curSelObj. A null
	/// object hides enemy radii and turns the trigger colliders back on, but does not clear
	/// curSelObjs.
	/// </summary>
	public  void updateSelectedObj(GameObject newObj){

		bool allowSelection = false;
		if(newObj != null){
			//  controlling enemies selections
			if(getObjectType(newObj)=="enemy" && isEnemiesVisible){
				curSelType = "enemy";
				curSelObj = newObj;
				allowSelection = true;
			}
			
			// controlling ground selctions
			if(getObjectType(newObj)=="ground" && isGroundVisible){
				curSelType = "ground";
				allowSelection = true;
			}
			
			// contolling air selections
			if(getObjectType(newObj)=="air" && isAirGroundVisible){
				curSelType = "air";
				curSelObj = newObj;
				allowSelection = true;
			}
			
			// controlling decoration selections
			if(getObjectType(newObj)=="decoration" && isDecorationVisible){
				curSelType = "decoration";
				curSelObj = newObj;
				allowSelection = true;
			}
			
			// controlling collectibles selctions
			if(getObjectType(newObj)=="collectibles" && isCollectablesVisible){
				curSelType = "collectibles";
				curSelObj = newObj;
				allowSelection = true;
			}
			
			// controlling obstacles selctions
			if(getObjectType(newObj)=="obstacles" && isObstaclesVisible){
				curSelType = "obstacles";
				curSelObj = newObj;
				allowSelection = true;
			}
			
			// controlling stunts selctions
			if(getObjectType(newObj)=="stunts" && isStuntsVisible){
				curSelType = "stunts";
				curSelObj = newObj;
				allowSelection = true;
			}
			
			// controlling nature selections
			if(getObjectType(newObj)=="nature" && isNatureVisible){
				curSelType = "nature";
				curSelObj = newObj;
				allowSelection = true;
			}
			
			// While ground or air is visible, an object is added only to an empty selection, so at
			// most one is selected. Otherwise any number can be selected.
			if(!isInSelection(newObj) && allowSelection){
				if(!isGroundVisible && !isAirGroundVisible){
					addToSelection(newObj);
				}else if(curSelObjs.Count<1){
					addToSelection(newObj);
				}
			}else{
				// An object already selected, or in a hidden category, is removed here; removing
				// one that is not in the list does nothing. The early return skips the deselect
				// steps.
				removeFromSelection(newObj);
				return;
			}
			
			
			
		}else{
		    // enableing the ai triggers
            
            
			if(curSelObjs.Count!=0)
            {
				// Radii are hidden only when the first selected object is not a ground or air
				// piece and enemies are active. Every selected object is then expected to have an
				// Enemy component.
				if(getObjectType(curSelObjs[0])!="ground" && getObjectType(curSelObjs[0])!="air")
                {

					if(isEnemiesActive())
                    {
						for(int i=0;i<curSelObjs.Count;i++){
							if(!curSelObjs[i].GetComponent<Enemy>().isVisualRadiusAlwaysVisible()){
								if(curSelObjs[i].transform.FindChild("visual-radius")!= null){
									curSelObjs[i].transform.FindChild("visual-radius").GetComponent<MeshRenderer>().enabled = false;	
							 	}
							}
						}
					}
				}        
				

			}
			
			
			
			enableTriggerColliders();
			print("deselect");
			
		}
		
	}
	
	/// <summary>
	/// The visual radius is hidden for every selected object while enemies are active, without
	/// checking whether it is meant to stay visible. Then the selection is cleared.
	/// </summary>
	private void emptySelection(){
		if(isEnemiesActive()){
			for(int i=0;i<curSelObjs.Count;i++){
				if(curSelObjs[i].transform.FindChild("visual-radius")!= null){
					curSelObjs[i].transform.FindChild("visual-radius").GetComponent<MeshRenderer>().enabled = false;	
				}
			}
		}
		curSelObjs.Clear();
	}
	
	/// <summary>
	/// Objects are matched by name, so two objects with the same name count as the same selection.
	/// </summary>
	private bool isInSelection(GameObject obj){
		foreach (GameObject s in curSelObjs) {
			if(s.name == obj.name){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Objects are matched by reference here, and only the first match is removed.
	/// </summary>
	private void removeFromSelection(GameObject obj){
		for(int i =0; i< curSelObjs.Count;i++){
			if(curSelObjs[i]== obj){
				curSelObjs.RemoveAt(i);
				return;
			}
		}
	}
	
	private void addToSelection(GameObject obj){
		curSelObjs.Add(obj);

	}
	
	/// <summary>
	/// Shows where a dragged ground piece would go. The separator is set at the position of the
	/// piece that now sits at the insertion index, at z −7. The index is worked out the same way as
	/// in seperatorHelperIndex.
	/// </summary>
	private void seperatorHelper(){
		if (draging () && isGroundActive()) {
			float x = 0;
			float y = 0;
			GameObject gm;
			if (creating ()) {
				gm = getClosestGround (getMousePosition ());
			} else {
				gm = getClosestGroundWithException(getMousePosition(),curSelObjs [0].gameObject);
			}
			
			int index = getClosestIndexRightOrLeftForGround (gm, getMousePosition (), getObjIndex (gm, groundArray));
			
			x = groundArray [index].transform.position.x;
			y = groundArray [index].transform.position.y;
			Seperator.transform.position = new Vector3 (x, y, -7);
		}
	}

	
	
	
	
	
	/// <summary>
	/// Unity calls this after the camera renders, which is when the selection boxes can be drawn.
	/// </summary>
	private void OnPostRender() {
		BoxSelectionHelper();
	}
	
	
	/// <summary>
	/// What kind of level object obj is, by the list it was placed in; "none" for anything else.
	/// </summary>
	private string getObjectType(GameObject obj){
		// The first list that holds obj decides the type, in the order checked here.
		if(groundArray.Contains(obj)) return "ground";
		if(airArray.Contains(obj)) return "air";
		if(enemyArray.Contains(obj)) return "enemy";
		if(decorationArray.Contains(obj)) return "decoration";
		if(collectablesArray.Contains(obj)) return "collectibles";
		if(obstaclesArray.Contains(obj)) return "obstacles";
		if(stuntsArray.Contains(obj)) return "stunts";
		if(natureArray.Contains(obj)) return "nature";
		return "none";
	}
	
	private void insertObjectIntoArray(GameObject obj, System.Collections.Generic.List<GameObject> objs){
		objs.Add(obj);
	}
	
	private int getObjIndex(GameObject obj, System.Collections.Generic.List<GameObject> objs){
		// Returns −1 when obj is not in the list.
		return objs.IndexOf(obj);
	}
	
	//====================ground chain
	
	private GameObject getClosestGround(Vector3 pos){
		// A null exception leaves no piece out of the search.
		return getClosestGroundWithException(pos, null);
	}
	
	/// <summary>
	/// The ground piece, start and end lines included, whose middle (halfway between its snaps) is
	/// nearest to pos in the x-y plane, leaving out the exception.
	/// </summary>
	private GameObject getClosestGroundWithException(Vector3 pos, GameObject exception){
		GameObject closest = null;
		float minDistance = Mathf.Infinity;
		// Ties keep the earlier piece, since only a strictly smaller distance replaces it. An
		// empty list gives null.
		foreach(GameObject obj in groundArray){
			if(obj == exception)
				continue;
			Vector3 middle = (obj.transform.FindChild("leftSnap").position + obj.transform.FindChild("rightSnap").position) / 2;
			float distance = Vector2.Distance(new Vector2(pos.x, pos.y), new Vector2(middle.x, middle.y));
			if(distance < minDistance){
				minDistance = distance;
				closest = obj;
			}
		}
		return closest;
	}
	
	/// <summary>
	/// Where a piece dropped at pos goes in groundArray: after gm (index + 1) when pos is right of
	/// gm's middle, else in gm's place, so before it. Never before the start line or after the end line.
	/// </summary>
	private int getClosestIndexRightOrLeftForGround(GameObject gm, Vector3 pos, int index){
		Vector3 middle = (gm.transform.FindChild("leftSnap").position + gm.transform.FindChild("rightSnap").position) / 2;
		if(pos.x > middle.x)
			index++;
		// Example with 7 entries: the end line is at index 6, and a drop right of it gives 7,
		// which is clamped to 6, so the piece goes before the end line. A result of 0 is raised to
		// 1, so it goes after the start line.
		return Mathf.Clamp(index, 1, groundArray.Count - 1);
	}
	
	/// <summary>
	/// The insertion index the separator shows; a piece being moved is left out of the search.
	/// </summary>
	private int seperatorHelperIndex(){
		GameObject gm;
		if (creating ()) {
			gm = getClosestGround (getMousePosition ());
		} else {
			// When not creating, curSelObjs must hold at least one object.
			gm = getClosestGroundWithException(getMousePosition(),curSelObjs [0].gameObject);
		}
		return getClosestIndexRightOrLeftForGround (gm, getMousePosition (), getObjIndex (gm, groundArray));
	}
	
	private void insertObjectIntoGroundArray(GameObject obj, int index){
		groundArray.Insert(index, obj);
		// The pieces are refreshed after the insert so that every later piece shifts to make room.
		refreshGroundsPosition();
	}
	
	/// <summary>
	/// Moves a piece of the chain to the insertion index taken with it still in the list; the
	/// caller refreshes the positions. Anything not in the chain is left alone.
	/// </summary>
	private void updateGroundPosition(GameObject obj, int index){
		// Example: the list is S, a, X, b, c, d, E, and X at index 2 is moved to index 5, which is
		// before d. After the removal the index becomes 4, giving S, a, b, c, X, d, E.
		int oldIndex = getObjIndex(obj, groundArray);
		if(oldIndex < 0)
			return;
		groundArray.RemoveAt(oldIndex);
		// Taking the piece out moves every later slot back by one.
		if(oldIndex < index)
			index--;
		groundArray.Insert(index, obj);
	}
	
	/// <summary>
	/// Mirrors a ground or air piece exactly as loadLevel does for a piece saved flipped, and
	/// toggles its flipped flag. Positions along the chain are left to the caller.
	/// </summary>
	private void flipGround(GameObject obj){
		Transform mesh = obj.transform.FindChild("mesh");
		Transform rightSnap = obj.transform.FindChild("rightSnap");
		Transform leftSnap = obj.transform.FindChild("leftSnap");
		// The offsets between the snaps are measured before anything rotates, and the same offset
		// moves the mesh and both snaps.
		float xDistanceBetweenSnaps = rightSnap.position.x - leftSnap.position.x;
		float yDistanceBetweenSnaps = rightSnap.position.y - leftSnap.position.y;
		// The second Rotate on the right snap undoes the turn that RotateAround gave it, so only
		// the snap's position is mirrored.
		mesh.Rotate(new Vector3(0 , 180 , 0), Space.World);
		rightSnap.RotateAround(obj.transform.position, Vector3.up, 180);
		rightSnap.Rotate(new Vector3(0 , 180 , 0), Space.World);
		mesh.Translate(new Vector3(xDistanceBetweenSnaps,-yDistanceBetweenSnaps,0));
		rightSnap.Translate(new Vector3(xDistanceBetweenSnaps,-yDistanceBetweenSnaps,0));
		leftSnap.Translate(new Vector3(xDistanceBetweenSnaps,-yDistanceBetweenSnaps,0));
		// Swapping the two snap positions keeps leftSnap at the left end after the mirror.
		Vector3 v3_rightSnap = rightSnap.position;
		rightSnap.position = leftSnap.position;
		leftSnap.position = v3_rightSnap;
		obj.GetComponent<Ground>().flipped = !(obj.GetComponent<Ground>().flipped);
	}
	
	/** flips the selected ground and air pieces; the chains follow their new snaps */
	private void flipGrounds(){
		foreach (GameObject obj in curSelObjs){
			if(obj.GetComponent<Ground>() != null){
				// Each flipped piece lays out its own air chain again at once. The ground chain is
				// refreshed once, after every piece is flipped.
				flipGround(obj);
				refreshAirGroundsPosition(obj);
			}
		}
		refreshGroundsPosition();
	}
	
	/** deletes the selected objects from the level */
	private void deleteObjs(){
		foreach (GameObject obj in curSelObjs){
			// An air piece leaves its chain first, so no neighbour keeps a link to it.
			if(obj.GetComponent<Ground>() != null)
				unlinkAir(obj);
			// Remove on a list without obj does nothing, so obj is removed from whichever lists
			// hold it without checking its type.
			groundArray.Remove(obj);
			airArray.Remove(obj);
			enemyArray.Remove(obj);
			decorationArray.Remove(obj);
			collectablesArray.Remove(obj);
			obstaclesArray.Remove(obj);
			stuntsArray.Remove(obj);
			natureArray.Remove(obj);
			// Unity destroys the object at the end of the frame. The ground refresh after the loop
			// closes the gaps left by deleted pieces.
			Destroy(obj);
		}
		curSelObjs.Clear();
		curSelObj = null;
		refreshGroundsPosition();
	}
	
	//====================air grounds
	
	/// <summary>
	/// Down the chain of linked air pieces from obj, each child is put with its left snap on its
	/// parent's right snap, as refreshGroundsPosition does for the ground. A null obj does nothing.
	/// </summary>
	private void refreshAirGroundsPosition(GameObject obj){
		// A chain is never longer than the air list.
		for(int i = 0; obj != null && i < airArray.Count; i++){
			// Example: the parent's right snap is at (10, 2) and the child's left snap has local
			// position (−1, 0), so the child is placed at (11, 2).
			GameObject child = obj.GetComponent<Ground>().getLinkedAirGroundChild();
			if(child == null)
				return;
			child.transform.position = obj.transform.FindChild("rightSnap").position - child.transform.FindChild("leftSnap").localPosition;
			obj = child;
		}
	}
	
	/** true when no other air piece meets obj on either side */
	private bool isAirMovedToVoid(GameObject obj){
		return getIntersectAirFromRight(obj) == null && getIntersectAirFromLeft(obj) == null;
	}
	
	/// <summary>
	/// The air piece whose left end (its position) is at obj's right snap, within the 0.5 that
	/// links a new piece in detectRelease.
	/// </summary>
	private GameObject getIntersectAirFromRight(GameObject obj){
		// The first match in airArray order is returned.
		Vector3 rightSnap = obj.transform.FindChild("rightSnap").position;
		foreach (GameObject air in airArray)
			if(air != obj && Vector3.Distance(air.transform.position, rightSnap) <= 0.5f)
				return air;
		return null;
	}
	
	/** the air piece whose right snap is at obj's left end (its position) */
	private GameObject getIntersectAirFromLeft(GameObject obj){
		foreach (GameObject air in airArray)
			if(air != obj && Vector3.Distance(air.transform.FindChild("rightSnap").position, obj.transform.position) <= 0.5f)
				return air;
		return null;
	}
	
	/** detaches obj from the piece before it */
	private void unlinkAirFromItsParent(GameObject obj){
		// The old parent's child link is cleared too, so neither side points at the other.
		Ground ground = obj.GetComponent<Ground>();
		if(ground.getLinkedAirGroundParent() != null)
			ground.getLinkedAirGroundParent().GetComponent<Ground>().setLinkedAirGroundChild(null);
		ground.setLinkedAirGroundParent(null);
	}
	
	/** detaches obj from both neighbours; they are not linked to each other */
	private void unlinkAir(GameObject obj){
		// The parent link is cut first, then the child link, and both neighbours' back links are
		// cleared.
		unlinkAirFromItsParent(obj);
		Ground ground = obj.GetComponent<Ground>();
		if(ground.getLinkedAirGroundChild() != null)
			ground.getLinkedAirGroundChild().GetComponent<Ground>().setLinkedAirGroundParent(null);
		ground.setLinkedAirGroundChild(null);
	}
	
	/// <summary>
	/// Draws a cyan box round each collider of the selected objects. Must run while the camera
	/// renders (OnPostRender), since CalculateBounds emits GL lines at once.
	/// </summary>
	public void BoxSelectionHelper(){
		// bounds.Init is called once for each collider, including colliders on child objects.
		foreach (GameObject obj in curSelObjs)
			foreach (Collider col in obj.GetComponentsInChildren<Collider>())
				bounds.Init(obj, col);
	}
}
