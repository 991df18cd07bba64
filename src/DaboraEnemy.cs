/*
 * Runs an enemy that lunges at the car with a timed attack. Between attacks it rests, turning to
 * face the car side-on with its head collider off. _Start restores health and registers two events
 * once: colliderOn early in the attack and rest() at its end. _Update repeats the cycle of rest,
 * attack and rest while the car stays near, and plays the death effect once.
 */
using UnityEngine;

public class DaboraEnemy : Enemy {
	private bool attackMode, dieMode;
	private float lastAttackTime; public float restTime = 3;
	private bool resting = true;
	private int initialHealth;
	private GameObject LifeBar;
	public GameObject DaboraHead;
	public GameObject DaboraNeck;
	private Animation driller_animation;
	private AnimationEvent shootEvent;
	private AnimationEvent colliderOnEvent;
	private BoxCollider headCollider;

	public void _Start(){
		if(backup_health==0){
			health *= 10;
			backup_health = health;
			initialHealth = health;
		}else{
			initialHealth = backup_health;
			health = backup_health;
		}
		// Starting from 0, the first attack can begin as soon as Time.time exceeds restTime.
		lastAttackTime = 0;
		dieAnimationDone = false;
		dieMode = false;
		attackMode = true;
		
		LifeBar = transform.FindChild("LifeBar").gameObject;
		
		LifeBar.transform.GetChild(1).renderer.enabled = true;
		
		animation.wrapMode = WrapMode.ClampForever;
		animation.Play("idle");
		
		//if a static boolean not true, add animation event and change this boolean
		if(!Globals.instance.DaboraEvent){
			shootEvent = new AnimationEvent();
			shootEvent.time = animation["attack"].clip.length * 0.99f;
			shootEvent.functionName = "rest";
			animation["attack"].clip.AddEvent(shootEvent);
			
			colliderOnEvent = new AnimationEvent();
			// colliderOn fires 20% into the attack, so the head can hit only during the lunge.
			// rest() at 99% starts the next pause. The Globals flag keeps these events from being
			// added to the clip again.
			colliderOnEvent.time = animation["attack"].clip.length*0.2f;
			colliderOnEvent.functionName = "colliderOn";
			animation["attack"].clip.AddEvent(colliderOnEvent);
			
			Globals.instance.DaboraEvent = true;
		}
		headCollider = DaboraHead.GetComponent<BoxCollider>();
		headCollider.enabled = true;
	}
	
	public void stop(){
		animation.CrossFade("idle");
		attackMode = false;
	}
	
	public void colliderOn(){
		headCollider.enabled = true;
	}
	
	public void rest(){
		resting = true;
		lastAttackTime = Time.time;
		animation.CrossFade("idle");
	}
	
	public void _Update () {
		if(health>0){
			LifeBar.transform.GetChild(0).localScale = new Vector3(8f*health/initialHealth, LifeBar.transform.GetChild(0).localScale.y, 1);
		}
		else{
			LifeBar.transform.GetChild(0).localScale = new Vector3(0, LifeBar.transform.GetChild(0).localScale.y, 1);
			LifeBar.transform.GetChild(1).renderer.enabled = false;
		}
		
		if(isDead()){
			if(!dieMode){
				dieMode = true;
				headCollider.enabled = false;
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
			
			if(resting){
				Quaternion rotation = Quaternion.LookRotation(Globals.instance.car.transform.position - transform.position);
				// Adds 90 degrees of yaw to the facing direction, so the body stands side-on to
				// the car while resting.
				rotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(0,90,0) );
				transform.rotation = Quaternion.Slerp(
						transform.rotation, rotation, Time.deltaTime*10f);
				// The head collider stays off for the whole rest and comes back only through the
				// colliderOn event.
				headCollider.enabled = false;
			}
			
			if(isNearby(Globals.instance.carScript)){
				attackMode = true;
				
				if(resting){
					// With restTime 3 and a rest that began at 20 s, the attack starts on the
					// first frame after 23 s.
					if(Time.time-lastAttackTime>restTime){
						resting = false;
						attackMode = false;
						animation.CrossFade("idle");
					}
				}else{
					animation.CrossFade("attack");
				}
			}else{
				if(attackMode){
					animation.CrossFade("idle");
				}
				attackMode = false;
			}
		}
	}
	
	private void attackCar(){
		
	}
}
