/*
 * Runs a melee enemy that, while the car is near, alternates between an attack animation and timed
 * rests, and keeps its life bar and death effects current. _Start restores health, state and
 * sound, and registers an event that calls rest() at the end of each attack. _Update then cycles:
 * rest until restTime passes, play the attack, and let the event start the next rest. A single
 * AudioSource switches between a looping idle clip and one-shot attack and death clips.
 */
using UnityEngine;

public class BladeEnemy : Enemy {
	private bool attackMode, dieMode;
	private float lastAttackTime; public float restTime = 3;
	private bool resting = true;
	private int initialHealth;
	private GameObject LifeBar;
	public GameObject DrillerHead;
	private Animation driller_animation;
	private AnimationEvent shootEvent;

	public void _Start(){
		// A backup_health of 0 marks the first start: health is multiplied by ten and saved, e.g.
		// 7 becomes 70. Later starts restore the saved value and do not scale again.
		if(backup_health==0){
			health *= 10;
			backup_health = health;
			initialHealth = health;
		}else{
			initialHealth = backup_health;
			health = backup_health;
		}
		dieAnimationDone = false;
		dieMode = false;
		attackMode = true;
		
		LifeBar = transform.FindChild("LifeBar").gameObject;
		
		LifeBar.transform.GetChild(1).renderer.enabled = true;
		GetComponent<SphereCollider>().enabled = true;
		
		
		animation.wrapMode = WrapMode.ClampForever;
		animation.Rewind("DrillerAttack");
		animation.Stop();
		animation.Play("DrillerIdle");
		
		//if a static boolean not true, add animation event and change this boolean
		if(!Globals.instance.BladeEvent){
			shootEvent = new AnimationEvent();
			// Fires rest() at 99% of the attack clip, e.g. 1.98 s into a 2 s clip. AddEvent
			// changes the clip itself, so the Globals flag keeps each later start from adding
			// another call.
			shootEvent.time = animation["DrillerAttack"].clip.length * 0.99f;
			shootEvent.functionName = "rest";
			animation["DrillerAttack"].clip.AddEvent(shootEvent);
			
			Globals.instance.BladeEvent = true;
		}
		
		
		// sfx_Source is the object's own AudioSource, added when there is none.
		if(gameObject.GetComponent<AudioSource>()==null)
			sfx_Source = gameObject.AddComponent<AudioSource>();
		else
			sfx_Source = gameObject.GetComponent<AudioSource>();
		
		playIdleSound();
	}
	
	public void stop(){
		animation.Rewind("DrillerAttack");
		animation.Stop();
		animation.CrossFade("DrillerIdle");
		attackMode = false;
	}
	
	private void playIdleSound(){
		sfx_Source.clip = Globals.instance.blade_idle;
		sfx_Source.loop = true;
		sfx_Source.volume = PlayerPrefs.GetInt("sfx")*0.01f;
		sfx_Source.playOnAwake = false;
		sfx_Source.spread = 360f;
		sfx_Source.minDistance = 45;
		sfx_Source.Play();
	}
	
	private void playAttackSound(){
		sfx_Source.clip = Globals.instance.blade_attack;
		sfx_Source.loop = false;
		sfx_Source.Play();
	}
	
	private void playDieSound(){
		sfx_Source.clip = Globals.instance.driller_blade_die;
		sfx_Source.loop = false;
		sfx_Source.Play();
	}
	
	public void rest(){
		print("resting"+Time.time);
		resting = true;
		lastAttackTime = Time.time;
		animation.Play("DrillerIdle");
	}
	
	public void _Update () {
		if(health>0){
			// Full health gives width 8 and 35 of 70 gives 4; the width shrinks with health, not in
			// whole steps.
			LifeBar.transform.GetChild(0).localScale = new Vector3(8f*health/initialHealth, LifeBar.transform.GetChild(0).localScale.y, 1);
		}
		else{
			LifeBar.transform.GetChild(0).localScale = new Vector3(0, LifeBar.transform.GetChild(0).localScale.y, 1);
			LifeBar.transform.GetChild(1).renderer.enabled = false;
		}
		
		if(isDead()){
			// The first dead frame plays the death sound, disables the collider and spawns a
			// pooled explosion; the next frame sets dieAnimationDone.
			if(!dieMode){
				playDieSound();
				dieMode = true;
				GetComponent<SphereCollider>().enabled = false;
				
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
				// attackMode is false here only after the car came near again or a rest just
				// ended, so the attack sound plays once per attack cycle.
				if(!attackMode){
					playAttackSound();
				}
				attackMode = true;
				
				if(resting){
					
					// With restTime 3, an attack that ended at 10 s lets the next one begin after
					// 13 s.
					if(Time.time-lastAttackTime>restTime){
						resting = false;
						attackMode = false;
						animation.Play("DrillerIdle");
					}
				}else{
					animation.Play("DrillerAttack");
				}
			}else{
				if(attackMode){
					animation.Play("DrillerIdle");
					
					playIdleSound();
				}
				attackMode = false;
			}
		}
	}
	
	private void attackCar(){
		
	}
}
