/*
 * Rises a pooled object straight up and returns it to the pool after it climbs 45 units above its
 * start height.
 */
using UnityEngine;

public class TiltBonus : MonoBehaviour {
	private float startY;
    private float randomSpeed;
	
	void Start () {
		startY = transform.position.y;
        // The float overload gives a speed from 1 to 2.
        randomSpeed = Random.Range(1f,2f);
	}
	
	void Update(){
		// The speed is 20 times the random factor, so 20 to 40 units per second.
		transform.Translate(Vector3.up * (20.0f*randomSpeed) * Time.deltaTime);
		
		if(transform.position.y > startY+45){
			ObjectPool.instance.PoolObject(gameObject);
		}
	}
}
