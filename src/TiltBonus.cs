using UnityEngine;

public class TiltBonus : MonoBehaviour {
	private float startY;
    private float randomSpeed;
	
	void Start () {
		startY = transform.position.y;
        // The integer overload excludes the upper bound, so randomSpeed is always 1.
        randomSpeed = Random.Range(1,2);
	}
	
	void Update(){
		transform.Translate(Vector3.up * (20.0f*randomSpeed) * Time.deltaTime);
		
		if(transform.position.y > startY+45){
			ObjectPool.instance.PoolObject(gameObject);
		}
	}
}
