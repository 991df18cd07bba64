/*
 * Drives a stationary enemy that turns toward the car while the car is within searchRadius, loops
 * an attack animation there and fires pooled bullets at it. _Start must run first, because it
 * restores health and fetches the life bar and audio source that _Update and the sound helpers
 * use. An animation event on the attack clip calls shootDand by name, so shots follow the
 * animation's timing rather than _Update. _Update switches between idle and attack only on
 * transitions, so cross-fades and sounds are not restarted every frame.
 */
using UnityEngine;

public class DandelionEnemy : Enemy {

	public float bulletSpeed = 1f;
	public float  shootingRatio = 1f;

	bool attackMode;
	bool throwBomb;

	public int numberOfBullets = 6;
	public int shootingFrame =8;
	public int bulletSpread = 1;

	bool dieMode;

	float lastShot;

	private int initialHealth;

	GameObject LifeBar;

	private Animation cactus_animation;

	public GameObject shootingHead;

	AnimationEvent shootEvent;

	public void _Start(){
		print ("backup health " + backup_health);
				// backup_health is 0 only before the first _Start. Then health is scaled by ten
				// and saved, so 5 becomes 50, and later starts of a reused enemy restore that 50
				// instead of scaling again.
				if(backup_health == 0){
						health *= 10;
						backup_health = health;
				initialHealth = health;
				}else{
				initialHealth = backup_health;
						health = backup_health;
				}

		dieAnimationDone= false;
		dieMode = false;
		attackMode = false;
		throwBomb = false;

		// The Globals flag makes the event be added to the clip only once for all dandelions, not
		// once per enemy. At 0.77 of a 2 s clip, it fires at 1.54 s.
		if(Globals.instance.DandelionEvent == false){
			shootEvent = new AnimationEvent();
			shootEvent.time = this.animation["DandelionAttack"].clip.length*0.77f;
			shootEvent.functionName = "shootDand";
			this.animation["DandelionAttack"].clip.AddEvent(shootEvent);
			Globals.instance.DandelionEvent = true;
		}

		LifeBar = transform.FindChild("LifeBar").gameObject;
				LifeBar.transform.GetChild(1).renderer.enabled = true;
				this.animation.wrapMode = WrapMode.Loop;
				this.animation.Play("DandelionIdle");

		if(this.gameObject.GetComponent<AudioSource>() != null){
			sfx_Source = this.gameObject.GetComponent<AudioSource>();
		}else{
			sfx_Source = this.gameObject.AddComponent<AudioSource>();
		}
		playIdleSound();
	}

	public void stop(){
		this.animation.CrossFade("DandelionIdle");
		attackMode = false;
	}

	private void playIdleSound(){
		sfx_Source.clip = Globals.instance.dandelion_idle;
		sfx_Source.loop = true;
		// The stored setting is read as a percentage, so 80 gives volume 0.8; with no stored
		// value, GetInt returns 0 and the source is silent.
		sfx_Source.volume = PlayerPrefs.GetInt("sfx") *.01f;
		sfx_Source.playOnAwake = true;
		
		sfx_Source.spread = 360; 
		sfx_Source.minDistance = 45;
		sfx_Source.Play();
		
	}
	
	private void playAttackSound(){
		sfx_Source.clip = Globals.instance.dandelion_shoot;
		sfx_Source.loop = false;
		sfx_Source.Play();
	}

	private void playDieSound(){
		sfx_Source.clip = Globals.instance.dandelion_die;
		sfx_Source.loop = false;
		sfx_Source.Play();
	}

	public void shootDand(){
		lastShot = Time.time;
		throwBomb = true;
		playAttackSound();
		// i steps by two, so numberOfBullets 6 gives i = 0, 2, 4: three bullets aimed at the car
		// raised by 0, 2 and 4 times bulletSpread.
		for(int i = 0; i < numberOfBullets; i=i+2){
			GameObject bullet = ObjectPool.instance.GetObjectForType ("Dandelion_bullet", true);
			if (bullet != null) {
				Transform t = shootingHead.transform;

				bullet.transform.position = new Vector3(t.position.x,t.position.y,t.position.z);
				bullet.transform.rotation = transform.rotation;
				Rigidbody bulletRigidbody = bullet.rigidbody;
				
				Vector3 forceDirection = new Vector3(0f,i*bulletSpread,0f);
				
				Vector3 targetVector = Globals.instance.car.transform.position + forceDirection - shootingHead.transform.position;

				// Integer Range excludes its maximum, so the factor runs from 0.50 to 0.99.
				float throwRandomFactor = Random.Range(50, 100)*.01f;

				Vector3 trajectory = targetVector.normalized * bulletSpeed*.2f * bulletRigidbody.rigidbody.mass*throwRandomFactor;
				
				bullet.name = "Dandelion_bullet";
				bulletRigidbody.velocity = trajectory;
				
				if(bulletRigidbody.gameObject.GetComponent<DandelionBullet>() == null){
					bulletRigidbody.gameObject.AddComponent<DandelionBullet>();
					
				}
				
				// Damage is set before _Start, and the component is added on first use of a pooled
				// bullet.
				bulletRigidbody.gameObject.GetComponent<DandelionBullet>().setEnemyDamage(damage);
				bulletRigidbody.gameObject.GetComponent<DandelionBullet>()._Start();
			}
			
		}
	}

  public void _Update () {
		if(health > 0){
			// The full bar is 8 wide. For example, health 30 of 50 gives 240/50 = 4.8.
			LifeBar.transform.GetChild(0).localScale = new Vector3(8f*health / initialHealth, LifeBar.transform.GetChild(0).localScale.y, 1);
		}else{
			LifeBar.transform.GetChild(0).localScale = new Vector3(0, LifeBar.transform.GetChild(0).localScale.y, 1);
			LifeBar.transform.GetChild(1).renderer.enabled = false;
		}
		if(isDead()){
			// The first dead frame plays the sound and spawns the explosion; the next frame sets
			// dieAnimationDone.
			if(dieMode == false){
				playDieSound();
		
				dieMode = true;
			GameObject cactElpsn = ObjectPool.instance.GetObjectForType ("CactusExplosion", true);
		
				if(cactElpsn!=null){
					cactElpsn.transform.position = transform.position;
					cactElpsn.GetComponent<CactusExplosion>()._Start();
				}
			}else{
				dieAnimationDone = true;
			}
		}else{
			if(isNearby(Globals.instance.carScript)){
				if(attackMode == false){
					this.animation.CrossFade("DandelionAttack");
				}
		
				attackMode = true;

		Quaternion newRot = Quaternion.LookRotation (Globals.instance.car.transform.position - transform.position);
		// Slerp by deltaTime*10 turns a fraction of the remaining angle each frame, about a sixth
		// at 60 fps.
		transform.rotation = Quaternion.Slerp (transform.rotation, newRot, Time.deltaTime*10);

			}else{
				if(attackMode == true){
					this.animation.CrossFade("DandelionIdle");
					playIdleSound();
				}
				attackMode = false;				
			}

			if(attackMode && throwBomb){
				if(Time.time - lastShot > shootingRatio){
					throwBomb = false;
				}
			}
		}
	}

	private void attackCar(){

	}
}
