/*
 * Stacks copies of BottomBlock under it, one per floor, parented to Parent, and rebuilds the whole
 * stack on each refreshBuildingBlocks call after destroying the copies made the last time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BuildingBlock : MonoBehaviour {

	public int floors = 1;
	public GameObject BottomBlock;
	public Transform TopBlock;
	public GameObject Parent;

	private List<GameObject> newBlocks = new List<GameObject>();

	// Use this for initialization
	void Start () {
		refreshBuildingBlocks();
	}

	public void refreshBuildingBlocks() {
		if(newBlocks.Count > 0) {
			foreach(GameObject g in newBlocks) {
				if(g != null)
					UnityEngine.Object.DestroyImmediate(g);
			}
			newBlocks.Clear();
		}

		for(int i = 0; i < floors; i++) {
			GameObject go = (GameObject)Instantiate(BottomBlock);
			go.transform.parent = Parent.transform;
			// Each copy drops by the TopBlock-to-BottomBlock height times (i+1). For example, with
			// the bottom at y 0 and the top at y 2, three floors sit at -2, -4 and -6.
			go.transform.position = new Vector3(BottomBlock.transform.position.x,
			                                    BottomBlock.transform.position.y - (TopBlock.position.y - BottomBlock.transform.position.y) * (i+1), 
			                                    BottomBlock.transform.position.z);
			go.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			newBlocks.Add(go);
		}
	}
}
