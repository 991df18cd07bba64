/*
 * Drives one pooled homing missile, from launch to explosion to release. MissileBase sets it up in
 * a fixed order: setDamage, then _Start, then setTarget. _Start resets its state and multiplies
 * the damage, and setTarget picks the aim point. Each frame, Update steers toward that point until
 * a hit, a lost target, or a time or health limit calls startExplosion. It then plays the sprite
 * explosion, waits for the sound to end, and calls removeBullet.
 */
using UnityEngine;

public class Missile : Bullet {
    public AudioSource sfx_Source;
	private int damage;
	public Transform target; // Enemy
	public float speed = 34.0f;
	public float rocketTurnSpeed = 370.0f;
	public float rocketSpeed = 57.0f;
	public float turbulence = 5.0f;
	
	private bool isExploding;
	private float startTurnSpeed, startTurbulence;
	private GameObject explosionAnim;
	private Quaternion targetRot;
	
	private Vector3 enemyOffset;

	private bool on;

	private Transform trailParticles;
	
	/// <summary>
	/// Multiplies whatever setDamage stored, so setDamage(3) followed by _Start gives 30. It also
	/// clears target, so setTarget must come after this call.
	/// </summary>
	public void _Start(){
        damage *= 10;
        enemyBullet = false;
        sfx_Source = gameObject.GetComponent<AudioSource>();
        if(sfx_Source == null) sfx_Source = gameObject.AddComponent<AudioSource>();
        sfx_Source.spread = 360;
        sfx_Source.minDistance = 30;
        sfx_Source.clip = Globals.instance.missileExplosion;
        sfx_Source.loop = false;
        setSFXVolume();
		target = null;
		// Steering starts each flight from the prefab's turn speed and turbulence, kept on the first start.
		if(startTurnSpeed == 0){ startTurnSpeed = rocketTurnSpeed; startTurbulence = turbulence; }
		rocketTurnSpeed = startTurnSpeed;
		turbulence = startTurbulence;
		on = true;
		isExploding = false;
		
		GameObject go = GetComponentInChildren<MissileMesh>().gameObject;
		go.GetComponent<MeshRenderer>().enabled = true;
		
		createdTime = Time.time;
		
		explosionAnim = gameObject.GetComponentInChildren<SpriteAnimation>().gameObject;
		enemyOffset = new Vector3(0, 0, 0);
		explosionAnim.GetComponent<MeshRenderer>().enabled = false;
		
		trailParticles = transform.FindChild("Trail").transform;
		activateTrailParticles();
	}

    public void setSFXVolume() {
        sfx_Source.volume = PlayerPrefs.GetInt("sfx") * 0.01f;
    }

	void Update () {
		// After the explosion animation ends, the missile stays alive until the explosion sound
		// finishes, so the clip is not cut off.
		if(!on) {
            if (!sfx_Source.isPlaying) {
			    removeBullet(false);
            }
			return;
		}
		
		if(!isExploding){
			if(target != null){
				// A negative x means the aim point lies in negative x from the missile. Turbulence
				// then drops to 1 and the turn rate grows by 400/distance per frame until it
				// passes 900. At 10 units away that adds 40 degrees per second each frame.
				if(Distance().x < 0){
					if(rocketTurnSpeed < 900){
						turbulence = 1;
						rocketTurnSpeed += 400/Distance().magnitude;
					}
				} else if(Distance().magnitude < 15){
					turbulence = 1;
					
					if(rocketTurnSpeed < 1400){
						rocketTurnSpeed += 400/Distance().magnitude;
					}
				}
			
				// The random wiggle is added before normalizing, so its weight shrinks as the
				// target gets farther away.
				Vector3 steerDirection = Distance() + Wiggle();
				steerDirection.Normalize();
				
				// RotateTowards limits each frame's turn to rocketTurnSpeed * deltaTime degrees.
				// Movement is always along the missile's own forward axis.
				transform.rotation = Quaternion.RotateTowards(transform.rotation, 
					Quaternion.LookRotation(steerDirection), rocketTurnSpeed * Time.deltaTime);
				transform.Translate(Vector3.forward * rocketSpeed * Time.deltaTime);
			} else {
				startExplosion();
			}
			
			// Destroy Missile
			if(Time.time - createdTime > lifeTime || bulletHealth < 0){
				startExplosion();
			}
		} else {
			// The sprite copies the target's rotation from launch and is then tipped 90 degrees on
			// x.
			explosionAnim.GetComponent<MeshRenderer>().enabled = true;
			explosionAnim.GetComponent<SpriteAnimation>()._Update();
			explosionAnim.transform.rotation = targetRot;
			explosionAnim.transform.eulerAngles = new Vector3(explosionAnim.transform.eulerAngles.x+90, explosionAnim.transform.eulerAngles.y, explosionAnim.transform.eulerAngles.z);
			
			// Once the last frame is reached, on becomes false and the Update branch at the top
			// takes over.
			if(explosionAnim.GetComponent<SpriteAnimation>().getCurrentFrame() >= explosionAnim.GetComponent<SpriteAnimation>().totalFrames-1){
				on = false;
				explosionAnim.GetComponent<MeshRenderer>().enabled = false;
			}
		}
	}
	
	public void startExplosion(){
        setSFXVolume();
        sfx_Source.Play();
		isExploding = true;
		GameObject go = GetComponentInChildren<MissileMesh>().gameObject;
		go.GetComponent<MeshRenderer>().enabled = false;
		
		disableTrailParticles();
	}
	
	public void setDamage(int d){
		damage = d;
	}
	
	Vector3 Distance(){
		// enemyOffset is subtracted, so an offset of (0,5,0) aims 5 units below the target's
		// pivot.
		return target.position - enemyOffset - transform.position;
	}
	
	Vector3 Wiggle(){
		return Random.insideUnitSphere * turbulence;
	}
	
	/// <summary>
	/// A z rotation above 100 is treated as upside down, so the offset flips sign. For Dabora
	/// enemies the aim moves to the neck transform with its own offset. Later checks overwrite
	/// offsets set by earlier ones.
	/// </summary>
	public void setTarget(GameObject t){
		target = t.transform;
		if(t.GetComponent<BladeEnemy>() != null){
			if(t.GetComponent<BladeEnemy>().transform.eulerAngles.z > 100){
				enemyOffset = new Vector3(0, -5, 0);
			} else {
				enemyOffset = new Vector3(0, 5, 0);
			}
		}
		
		if(t.GetComponent<DrillerEnemy>() != null){
			if(t.GetComponent<DrillerEnemy>().transform.eulerAngles.z > 100){
				enemyOffset = new Vector3(0, -5, 0);
			} else {
				enemyOffset = new Vector3(0, 5, 0);
			}
		}
		
		if(t.GetComponent<DaboraEnemy>() != null) { // DaboraOffset target
			target = t.GetComponent<DaboraEnemy>().DaboraNeck.transform;
			enemyOffset = new Vector3(-3, -2, 0);
		}
		
		if(t.GetComponent<DandelionEnemy>() != null) {
			enemyOffset = new Vector3(0, -5, 0);
		}
		
		targetRot = t.transform.rotation;
	}
	
	/// <summary>
	/// Triggers are ignored once exploding, so one missile applies trigger damage at most once. A
	/// BirdBullet hit damages that object's Bullet component, and a neck hit damages the
	/// DaboraEnemy that owns the neck.
	/// </summary>
	void OnTriggerEnter(Collider collision){
		if(isExploding) { return; }
		GameObject go = collision.gameObject;
		
		if(go.GetComponent<Enemy>() != null){
			Enemy e = go.GetComponent<Enemy>();
			e.removeHealth(damage);
			
			startExplosion();
		} else if(go.GetComponent<BirdBullet>() != null){
			Bullet b = go.GetComponent<Bullet>();
			b.removeHealth(damage);
			
			startExplosion();
		} else if(go.GetComponent<DaboraNeck>() != null) { // Dabora
			DaboraEnemy d = go.GetComponent<DaboraNeck>().dabora.GetComponent<DaboraEnemy>();
			d.removeHealth(damage);
			
			startExplosion();
		}
	}
	
	void OnCollisionEnter(Collision collision){
		GameObject go = collision.gameObject;
		
		if(go.GetComponent<Enemy>() != null){
			if(isExploding) { return; }
			Enemy e = go.GetComponent<Enemy>();
			e.removeHealth(damage);
			
			startExplosion();
		} else if(go.GetComponent<BirdBullet>() != null) {
			if(!isExploding) {
				startExplosion();
			}
			
			Bullet b = go.GetComponent<Bullet>();
			b.removeHealth(damage);
		}
	}
	
	
	public void activateTrailParticles() {
		if(!trailParticles) { return; }
		
		ParticleEmitter[] pe = trailParticles.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter em in pe) { em.emit = true; }
	}
	
	public void disableTrailParticles() {
		if(!trailParticles) { return; }
		
		// Assumes each direct child of the trail carries a ParticleEmitter, whereas activation
		// searches every descendant.
		for(int i = 0; i<trailParticles.childCount; i++) {
			trailParticles.GetChild(i).GetComponent<ParticleEmitter>().emit = false;
		}
	}
}
