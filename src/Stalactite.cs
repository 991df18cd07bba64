/*
 * Hangs a stalactite that drops when the car passes beneath it and can be broken and restored.
 * Start saves the starting pose that reset restores, and Update casts two rays down and frees the
 * body when one hits part of a car. A collision with the ground makes it kinematic again.
 * removeBullet spawns a pooled explosion and hides and disables the stalactite, which reset
 * undoes.
 */
using UnityEngine;

public class Stalactite : Nature {

	private AudioSource sfx_Source;

	private Vector3 originPos;

	private Quaternion originRot;
	
	public float downDistance = 20;

	public void Start(){
		if(this.gameObject.GetComponent<AudioSource>() != null){
			sfx_Source = this.gameObject.GetComponent<AudioSource>();
		}else{
			sfx_Source = this.gameObject.AddComponent<AudioSource>();
		}
		originPos = transform.position;
		originRot = transform.rotation;
		sfx_Source.clip = Globals.instance.mineExplosion;
		sfx_Source.loop = false;
		sfx_Source.volume = PlayerPrefs.GetInt("sfx") *.01f;
		sfx_Source.playOnAwake = false;
	}

	public void reset(){
		this.rigidbody.isKinematic = true;
		this.transform.GetChild(0).renderer.enabled = true;
		this.transform.rotation = originRot;
		this.transform.position = originPos;
		this.GetComponent<BoxCollider>().enabled = true;
		this.GetComponent<SphereCollider>().enabled = true; 
	}

	void Update(){
		RaycastHit hit;
		hit = new RaycastHit();
		// The second ray is cast only if the first misses, so hit holds the first ray's result
		// when both would hit. The rays start 45 units back in x or 5 down in y and reach
		// downDistance.
		if(Physics.Raycast(transform.position - new Vector3(45,0,0), -transform.up,out hit, downDistance) || 
		   Physics.Raycast(transform.position - new Vector3(0,5,0), -transform.up,out hit, downDistance)){

			GameObject wannabeCar = hit.collider.gameObject; 
			// The car is matched by a CarBody on the hit collider's grandparent.
			if(wannabeCar.transform.parent != null){
				if(wannabeCar.transform.parent.transform.parent != null){
					if(wannabeCar.transform.parent.transform.parent.gameObject.GetComponent<CarBody>() != null){
						this.rigidbody.isKinematic = false;
						// Physics now moves the body, with an extra downward push of 4520.
						this.rigidbody.AddForce (Vector3.down*1130*4);
						
					}
				}
			}
		}
	}

	void OnCollisionEnter(Collision collision) {
		// Ground may be on the object hit, its parent or its grandparent; any of them stops the
		// fall.
		if(collision.gameObject.GetComponent<Ground>() != null){
			this.rigidbody.isKinematic = true;
		}else{
			if(collision.transform.parent != null){
				if(collision.transform.parent.gameObject.GetComponent<Ground>() != null){
					this.rigidbody.isKinematic = true;
				}else{
					if(collision.transform.parent.transform.parent != null){
						if(collision.transform.parent.transform.parent.gameObject.GetComponent<Ground>() != null){
							this.rigidbody.isKinematic = true;
						}
					}
				}
			}
		}
	}

	public void removeBullet(){
		
		GameObject stalaptiteExplosion;
		stalaptiteExplosion = ObjectPool.instance.GetObjectForType ("StalactiteExplosion", true);
		if(stalaptiteExplosion!=null){
			stalaptiteExplosion.transform.position = transform.position;
			stalaptiteExplosion.GetComponent<StalactiteExplosion>()._Start();
		}

		this.transform.GetChild(0).gameObject.renderer.enabled = false;
		this.GetComponent<BoxCollider>().enabled = false;
		this.GetComponent<SphereCollider>().enabled = false;
	}
}
