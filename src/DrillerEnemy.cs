/*
 * Drives an enemy that, while the car is within searchRadius, alternates between an attack
 * animation with visible drill heads and a rest of restTime seconds. _Start must run first to
 * restore health and set up the life bar, collider and audio source. An animation event near the
 * end of the attack clip calls rest by name, which starts the rest and hides the heads; _Update
 * ends the rest and restarts the attack. Leaving the range returns it to idle, and death takes two
 * _Update calls.
 */
using UnityEngine;

public class DrillerEnemy : Enemy {

	bool attackMode;
	bool dieMode;
	Texture attackT;
	Texture idleT;
	Texture dieT;
	float lastAttackTime;

	bool resting = true;

	private int initialHealth;
	
	GameObject LifeBar;

	public float restTime = 3f;
	private Animation driller_animation;

	public GameObject DrillerHead01;
	public GameObject DrillerHead02;

	AnimationEvent shootEvent;

	public void _Start(){
		// Health is saved on the first start and restored on later starts of a reused driller,
		// without scaling.
		if(backup_health == 0){
			
			backup_health = health;
			initialHealth = health;
		}else{
			initialHealth = backup_health;
			health = backup_health;
		}
		
		dieAnimationDone= false;
		dieMode = false;
		attackMode = true;
		
		LifeBar = transform.FindChild("LifeBar").gameObject;
		LifeBar.transform.GetChild(1).renderer.enabled = true;
		this.GetComponent<SphereCollider>().enabled = true;
		// Rewinding and stopping the attack clip makes a restarted driller begin in idle with the
		// attack clip at its start.
		this.animation.Rewind("Driller02Attack");
		this.animation.Stop();
		this.animation.wrapMode = WrapMode.Loop;
		this.animation.Play("Driller02Idle");

		
		if(Globals.instance.DrillerEvent == false){
			shootEvent = new AnimationEvent();
			// Added once for all drillers through the Globals flag; at 0.99 of the length, rest
			// runs just before the clip ends.
			shootEvent.time = this.animation["Driller02Attack"].clip.length*0.99f;
			shootEvent.functionName = "rest";
			this.animation["Driller02Attack"].clip.AddEvent(shootEvent);
			Globals.instance.DrillerEvent = true;
		}
		
		if(this.gameObject.GetComponent<AudioSource>() != null){
			sfx_Source = this.gameObject.GetComponent<AudioSource>();
		}else{
			sfx_Source = this.gameObject.AddComponent<AudioSource>();
		}
		playIdleSound();
	}
	
	public void stop(){
		this.animation.Rewind("Driller02Attack");
		this.animation.Stop();
		this.animation.Play("Driller02Idle");

		attackMode = false;
	}

	private void playIdleSound(){
		sfx_Source.clip = Globals.instance.driller_idle;
		sfx_Source.loop = true;
		sfx_Source.volume = PlayerPrefs.GetInt("sfx") *.01f;
		sfx_Source.playOnAwake = true;

		sfx_Source.spread = 360; 
		sfx_Source.minDistance = 45;
		sfx_Source.Play();

	}
	
	private void playAttackSound(){
		sfx_Source.clip = Globals.instance.driller_attack;
		sfx_Source.loop = false;
		sfx_Source.Play();
	}
	
	private void playDieSound(){
		sfx_Source.clip = Globals.instance.driller_blade_die;
		sfx_Source.loop = false;
		sfx_Source.Play();
	}

	public void rest(){
		playIdleSound();
		print("resting" + Time.time);
		resting = true;
		// This starts the rest timer that _Update compares with restTime.
		lastAttackTime = Time.time;
		this.animation.CrossFade("Driller02Idle");
		DrillerHead01.renderer.enabled = false;
		DrillerHead02.renderer.enabled = false;
	}

	public void _Update () {
		if(health > 0){
			LifeBar.transform.GetChild(0).localScale = new Vector3(8f*health / initialHealth, LifeBar.transform.GetChild(0).localScale.y, 1);
		}else{
			LifeBar.transform.GetChild(0).localScale = new Vector3(0, LifeBar.transform.GetChild(0).localScale.y, 1);
			LifeBar.transform.GetChild(1).renderer.enabled = false;
		}
		if(isDead()){
			if(dieMode == false){
				playDieSound();

				dieMode = true;
				// The collider is turned off on the first dead frame and back on only by _Start.
				this.GetComponent<SphereCollider>().enabled = false;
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
				attackMode = true;
				
				// If rest was called at 10 s with restTime 3, the rest ends on the first frame
				// after 13 s and the attack starts on the frame after that.
				if(resting){
					if(Time.time - lastAttackTime > restTime){
						resting = false;
						attackMode = false;
						this.animation.CrossFade("Driller02Idle");
						playIdleSound();
					}
				}else{
					this.animation.CrossFade("Driller02Attack");
					// Started once an attack, not again each frame of it.
					if(sfx_Source.clip != Globals.instance.driller_attack){
						playAttackSound();
					}
					DrillerHead01.renderer.enabled = true;
					DrillerHead02.renderer.enabled = true;
				}
			}else{
				if(attackMode == true){
					this.animation.CrossFade("Driller02Idle");
					DrillerHead01.renderer.enabled = false;
					DrillerHead02.renderer.enabled = false;
					playIdleSound();
				}
				attackMode = false;				
			}
		
		}
	}
	
	private void attackCar(){

	}


}
