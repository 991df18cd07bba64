/*
 * Runs a turret enemy that turns toward the car while it is near and fires a volley of pooled
 * bullets each time its attack animation reaches a set point. _Start restores health, finds the
 * LifeBar and the spawn points among its children, and registers the shoot event once. _Update
 * keeps the life bar, the death effect and the attack state in step.
 */
using UnityEngine;

public class Cactus02Enemy : Enemy {
	private bool attackMode, dieMode, throwBomb;
	private float lastShot;
	public float bulletSpeed = 1;
	public float shootingRatio = 1;
	public int numberOfBullets = 3;
	public int shootingFrame = 8;
	public int bulletSpread = 1;
	private GameObject[] childrenArr;
	private GameObject LifeBar;
	private int initialHealth;
	private Animation cactus_animation;
	private AnimationEvent shootEvent;

	public void _Start(){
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
		childrenArr = new GameObject[3];
		// Children of the object named spawn fill childrenArr in order. More than three would
		// overflow the array, and shoot() reads one entry per bullet, so numberOfBullets must not
		// exceed that count.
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
		animation.Play("Cactus02Idle");
		
		//if a static boolean not true, add animation event and change this boolean
		if(!Globals.instance.Cactus02Event){
			shootEvent = new AnimationEvent();
			// Calls shoot() 60% of the way into the attack clip. The Globals flag stops the event
			// being added to the clip again.
			shootEvent.time = animation["Cactus02Attack"].clip.length * 0.6f;
			shootEvent.functionName = "shoot";
			animation["Cactus02Attack"].clip.AddEvent(shootEvent);
			
			Globals.instance.Cactus02Event = true;
		}
	}
	
	public void stop(){
		animation.CrossFade("Cactus02Idle");
		attackMode = false;
	}
	
	private void shoot(){
		lastShot = Time.time;
		throwBomb = true;
		for(int i=0; i<numberOfBullets; i++){
			GameObject bomb = ObjectPool.instance.GetObjectForType("Cactus_bullet", true);    
            if (bomb != null)  
            {  
            	bomb.transform.position = childrenArr[i].gameObject.transform.position;
            	bomb.rigidbody.velocity = Vector3.zero;
				
				// Bullet i aims i*bulletSpread units along x from the car and 0.7 above it, so a
				// volley fans out sideways.
				Vector3 spread = new Vector3(i*bulletSpread, 0.7f, 0);
				Vector3 targetVector = Globals.instance.car.transform.position+spread - childrenArr[i].gameObject.transform.position;
				float resistanceFactor = Random.Range(50, 100) * 0.01f;
				// Speed is bulletSpeed*0.32*mass*a random factor from 0.5 to 0.99, plus 4 straight
				// up. For example, speed 1, mass 10 and factor 0.75 give 2.4 toward the target.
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
			// Bar width is 8 at full health, shrinking with health.
			LifeBar.transform.GetChild(0).localScale = new Vector3(8f*health/initialHealth, LifeBar.transform.GetChild(0).localScale.y, 1);
		}
		else{
			LifeBar.transform.GetChild(0).localScale = new Vector3(0, LifeBar.transform.GetChild(0).localScale.y, 1);
			LifeBar.SetActive(false);
			LifeBar.transform.GetChild(1).renderer.enabled = false;
		}
		
		if(isDead()){
			if(!dieMode){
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
					animation.CrossFade("Cactus02Attack");
				}
				attackMode = true;
				
				Quaternion rotation = Quaternion.LookRotation(Globals.instance.car.transform.position - transform.position);
     			// Covers deltaTime*1.2 of the remaining angle per frame, about 2% at 60 fps, so
     			// the turn is slow.
     			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime*1.2f);
			}else{
				if(attackMode){
					animation.CrossFade("Cactus02Idle");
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
