using UnityEngine;

public class Ramp : MonoBehaviour {
	public Transform car;

	 public float yDiff = 1000;
	public int numberOfRamps = 8;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Once the car is less than yDiff above this ramp, moves the ramp down numberOfRamps*1000
		// units, e.g. 8 ramps give 8000.
		if(car.position.y - transform.position.y < yDiff) {
			transform.Translate(new Vector3(0f, (numberOfRamps*-1000), 0f) );
		}
	}
}
