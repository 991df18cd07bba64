/*
 * Base component that tags a scene object with a category and a region, both set per object in the
 * inspector.
 */
using UnityEngine;

public class MainObjects : MonoBehaviour {

    public enum ObjType{ground, enemy, decoration, collectibles, obstacles, stunts, nature, none};

    /// <summary>
    /// all_regions is -1, so region1 is 0 and region5 is 4.
    /// </summary>
    public enum ObjRegion {all_regions = -1, region1, region2, region3, region4, region5}
    public ObjType type;
	public ObjRegion ObjectRegionNumber = ObjRegion.region1;
	
	// Use this for initialization
	void Awake () {
		if(GetComponent<MeshRenderer>() != null)
		{
			int t = GetComponent<MeshRenderer>().sharedMaterial.mainTexture.width;
		}
	}
}
