/*
 * Launches pooled homing missiles at the nearest enemy and drives the shared target-lock marker.
 * _Start must run first so that the sound source and the car reference exist. After that, each
 * _Update call waits out the fire interval and checks missile ammo. It then picks a live,
 * non-obstacle enemy, spawns and sets up a Missile, and takes one unit of ammo.
 */
using UnityEngine;

public class MissileBase : Weapon {
    public AudioSource sfx_Source;

	private CarBody car;
	
	public GameObject baseObject; // missilebase
	
	public float damping = 5;
	
	
	public void _Start(){
        sfx_Source = gameObject.AddComponent<AudioSource>();
        sfx_Source.clip = Globals.instance.missileLauch;
        sfx_Source.spread = 360;
        sfx_Source.minDistance = 15;
        sfx_Source.loop = false;
        setSFXVolume();

		lastShotFired = Time.time;
		car = Globals.instance.carScript;
	}
	
	public void hideMissileBase(){
		baseObject.renderer.enabled = false;
	}
	
	public void showMissileBase(){
		baseObject.renderer.enabled = true;
	}

    public void setSFXVolume() {
        sfx_Source.volume = PlayerPrefs.GetInt("sfx") * 0.01f;
    }
	
	public void _Update(){
		// Returns until rateOfFire seconds have passed since the last launch. With a rate of 2 and
		// a last shot at 10 s, nothing fires before 12 s.
		if(Time.time - rateOfFire < lastShotFired) { return; }
		
		if(car.getMissileGunAmo() <= 0){
			Globals.instance.TargetLock.renderer.enabled = false;
			return;
		}
		
		GameObject e = FindClosestEnemy();
		
		// Obstacle enemies never get a lock or a missile; the marker is hidden instead.
		if(e != null && e.GetComponent<ObstacleEnemy>() == null){
			if(!e.GetComponent<Enemy>().isDead()) {
				Globals.instance.TargetLock.transform.position = new Vector3(e.transform.position.x, e.transform.position.y, e.transform.position.z-1);
				Globals.instance.TargetLock.renderer.enabled = true;
				Globals.instance.TargetLock_Animation.TurnOn();
				
				lastShotFired = Time.time;
				GameObject go;
				
				Transform tr = transform;

				// Ammo and sound are spent only when the pool returns an object. The spawn point
				// is one unit above the base, with the rotation built from the base's local
				// angles.
				go = ObjectPool.instance.GetObjectForType("Missile", true);
				if(go != null){
					go.transform.position = tr.position + Vector3.up;
					go.transform.rotation = Quaternion.Euler (tr.localEulerAngles.x-90, tr.localEulerAngles.y+90, tr.localEulerAngles.z-6);
					go.name = "Missile";
					
					// A pooled object without a Missile gets one added. Damage is set before
					// _Start, which multiplies it, and the target after, because _Start clears it.
					if(go.gameObject.GetComponent<Missile>() == null){
						go.gameObject.AddComponent<Missile>();
					}
					
					Missile m = go.gameObject.GetComponent<Missile>();
					m.setDamage(damage);
					m._Start();
					m.setTarget(e);
					
					car.removeMissileGunAmo(1);
                    sfx_Source.Play();
				}
			} else {
				Globals.instance.TargetLock.renderer.enabled = false;
			}
		} else {
			Globals.instance.TargetLock.renderer.enabled = false;
		}
	}
	
	private bool isInFireRange(GameObject go) {
		Vector3 distance = go.transform.position - transform.position;
		
		float sqrLen = distance.sqrMagnitude;

		// square the distance we compare it to
		if(sqrLen < range) {
			return true;
		}
		
		Globals.instance.TargetLock.renderer.enabled = false;
		return false;
	}
}
