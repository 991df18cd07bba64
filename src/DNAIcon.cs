/*
 * Rising DNA icon tinted by the current region. The region comes from PlayerPrefs, or from
 * EditorLoop when an object tagged EditorLoop exists. The icon climbs every frame and returns
 * itself to the object pool once 45 units above its start.
 */
using UnityEngine;

public class DNAIcon : MonoBehaviour {
	private float startY = 0;
	private float randomSpeed = 10;
	private int currentRegion = 0;
	// Use this for initialization
	public void Start () {
		if(!GameObject.FindGameObjectWithTag("EditorLoop")){
			currentRegion = PlayerPrefs.GetInt("rgn");
		}else{
			
			currentRegion = GameObject.FindGameObjectWithTag("EditorLoop").GetComponent<EditorLoop>().regionNumber;
			
		}
		print ("current region"+currentRegion);
		// Region values outside 0 to 3 leave the material color as it was.
		switch(currentRegion){
			case 0:
			transform.GetChild(0).transform.renderer.material.SetColor("_Color", new Color(1,1,1,1));
			break;
			case 1:
			transform.GetChild(0).transform.renderer.material.SetColor("_Color", new Color(1,0,0,1));
			break;  
			case 2:
			transform.GetChild(0).transform.renderer.material.SetColor("_Color", new Color(0.2f,0.108f,0.643f,1));
			break;
			case 3:
			transform.GetChild(0).transform.renderer.material.SetColor("_Color", new Color(1f,0.686f,0.568f,1f));
			break;
		}

		startY = transform.position.y;
		// The integer overload yields 1, 2 or 3, so speed is 20, 40 or 60 units per second; at 40
		// the icon is pooled after about 1.1 s.
		randomSpeed = Random.Range(1,4);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.up * (20f*randomSpeed) * Time.deltaTime);
		if(transform.position.y > startY + 45){
			GetComponent<TrailRenderer>().enabled = false;
			ObjectPool.instance.PoolObject(gameObject);
		}
		
	}
}
