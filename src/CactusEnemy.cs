/*
 * Runs a turret enemy that turns toward the car while it is near and fires up to six pooled
 * bullets each time its attack animation reaches a set point. _Start restores health, finds the
 * life bar and the spawn points, registers the shoot event once and starts the looping idle sound.
 * _Update switches between idle and attack, with matching sounds, as the car comes and goes, and
 * runs the one-time death effect.
 */
using UnityEngine;

public class CactusEnemy : Enemy {
	private bool attackMode, dieMode, throwBomb;
	private float lastShot;
	public float bulletSpeed = 1;
	public float shootingRatio = 1;
	public int numberOfBullets = 6;
	public int shootingFrame = 8;
	public int bulletSpread = 1;
	private GameObject[] childrenArr;
	private GameObject LifeBar;
	private int initialHealth;
	private Animation cactus_animation;
	private AnimationEvent shootEvent;

	public void _Start(){
		// A backup_health of 0 marks the first start: health is multiplied by ten and saved, e.g.
		// 12 becomes 120. Later starts reuse the saved value.
		if(backup_health==0){
			health *= 10;
			backup_health = health;
			initialHealth = health;
		}else{
			initialHealth = backup_health;
			health = backup_health;
		}
		attackMode = false;
		throwBomb = false;
		dieMode = false;
		dieAnimationDone = false;
		int i=0;
		childrenArr = new GameObject[6];
		// Children of the object named spawn fill the six-slot childrenArr in order. A seventh
		// would overflow it, and numberOfBullets must not exceed the number filled.
		foreach (Transform child in transform) {
			if(child.gameObject.name=="LifeBar"){
				LifeBar = child.gameObject;
				LifeBar.SetActive(true);
				LifeBar.transform.GetChild(1).renderer.enabled = true;
			}else if(child.gameObject.name=="spawn"){
				
				foreach (Transform grand_child in child) {
					childrenArr[i] = grand_child.gameObject;
					
					i++;
				}
			}
		}
		
		animation.wrapMode = WrapMode.ClampForever;
		animation.Rewind("CactusIdle");
		animation.Play("CactusIdle");
		
		//if a static boolean not true, add animation event and change this boolean
		if(!Globals.instance.CactusEvent){
			shootEvent = new AnimationEvent();
			// Calls shoot() 77% of the way into the attack clip. AddEvent changes the clip itself,
			// so the Globals flag prevents duplicate shots on later starts.
			shootEvent.time = animation["CactusAttack"].clip.length * 0.77f;
			shootEvent.functionName = "shoot";
			animation["CactusAttack"].clip.AddEvent(shootEvent);
			
			Globals.instance.CactusEvent = true;
		}
		
		
		//sound
		if(gameObject.GetComponent<AudioSource>()==null)
			sfx_Source = gameObject.AddComponent<AudioSource>();
		else
			sfx_Source = gameObject.GetComponent<AudioSource>();
		
		playIdleSound();
	}
	
	private void playIdleSound(){
		sfx_Source.clip = Globals.instance.cactus_idle;
		sfx_Source.loop = true;
		sfx_Source.volume = PlayerPrefs.GetInt("sfx")*0.01f;
		sfx_Source.playOnAwake = true;
		sfx_Source.spread = 360f;
		sfx_Source.minDistance = 45;
		sfx_Source.Play();
	}
	
	private void playAttackSound(){
		sfx_Source.clip = Globals.instance.cactus_shoot;
		sfx_Source.loop = false;
		sfx_Source.Play();
	}
	
	private void playDieSound(){
		sfx_Source.clip = Globals.instance.cactus_die;
		sfx_Source.loop = false;
		sfx_Source.Play();
	}
	
	public void stop(){
		animation.CrossFade("CactusIdle");
		attackMode = false;
	}
	
	private void shoot(){
		// The shot sound replaces the looping idle clip. The idle clip returns only when the car
		// leaves the attack range.
		playAttackSound();
		
		lastShot = Time.time;
		throwBomb = true;
		for(int i=0; i<numberOfBullets; i++){
			GameObject bomb = ObjectPool.instance.GetObjectForType("Cactus_bullet", true);    
            if (bomb != null)  
            {  
            	bomb.transform.position = childrenArr[i].gameObject.transform.position;
            	bomb.rigidbody.velocity = Vector3.zero;
				
				// Bullet i aims i*bulletSpread units along x from the car and 0.7 above it; with
				// spread 1 the six bullets land 0 to 5 units apart.
				Vector3 spread = new Vector3(i*bulletSpread, 0.7f, 0);
				Vector3 targetVector = Globals.instance.car.transform.position+spread - childrenArr[i].gameObject.transform.position;
				float resistanceFactor = Random.Range(50, 100) * 0.01f;
				// With bulletSpeed 1, mass 10 and a random factor of 0.5, speed is 1.6 toward the
				// target, plus 4 up.
				Vector3 forceVector = targetVector.normalized * bulletSpeed * 0.32f * bomb.rigidbody.mass * resistanceFactor;
				forceVector += Vector3.up*4f;
				bomb.rigidbody.velocity = forceVector;
				
				CactusBullet b = bomb.GetComponent<CactusBullet>();
				b.setEnemyDamage(damage);
				b._Start();
			}
		}
	}
	
	public void _Update () {
		if(health>0){
			// 8*health/initialHealth, e.g. 30 of 100 gives 2.4.
			LifeBar.transform.GetChild(0).localScale = new Vector3(8f*health/initialHealth, LifeBar.transform.GetChild(0).localScale.y, 1);
		}
		else{
			LifeBar.transform.GetChild(0).localScale = new Vector3(0, LifeBar.transform.GetChild(0).localScale.y, 1);
			LifeBar.SetActive(false);
			LifeBar.transform.GetChild(1).renderer.enabled = false;
		}
		
		if(isDead()){
			if(!dieMode){
				playDieSound();
				dieMode = true;
				
				
				GameObject particle = ObjectPool.instance.GetObjectForType("CactusExplosion", true);    
	            if (particle != null)  
	            {  
	            	particle.transform.position = transform.position;
		            particle.GetComponent<CactusExplosion>()._Start();
				}
			}else{
				dieAnimationDone = true;
			}
		}else{
			
			if(isNearby(Globals.instance.carScript)){
				if(!attackMode){
					animation.CrossFade("CactusAttack");
				}
				attackMode = true;
				
				Quaternion rotation = Quaternion.LookRotation(Globals.instance.car.transform.position - transform.position);
     			// Covers deltaTime*10 of the remaining angle per frame, about a sixth at 60 fps,
     			// so the cactus turns quickly.
     			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime*10f);
			}else{
				if(attackMode){
					// Restarts the idle loop, which a shot or the death clip may have replaced.
					animation.CrossFade("CactusIdle");
					playIdleSound();
				}
				attackMode = false;
			}
			
			// throwBomb clears once shootingRatio seconds have passed since the last volley; the
			// check runs only while attacking.
			if(attackMode && throwBomb)
				if(Time.time-lastShot>shootingRatio){
					throwBomb = false;
				}
		}
	}
}
