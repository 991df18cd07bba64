using UnityEngine;

public class bulletHandler : MonoBehaviour {
	float createdTime;
	// Use this for initialization
	void Awake () {
		createdTime=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// The object is removed once more than three seconds have passed since Awake.
		if (Time.time - createdTime>3){
			Destroy(gameObject);
		}
	}
}
