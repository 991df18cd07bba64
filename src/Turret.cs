/*
 * Hitscan machine-gun turret. _Update turns the turret toward the nearest non-obstacle enemy and
 * moves the shared lock marker there. It deals damage directly when that enemy is in range, ammo
 * remains, and the shortened fire interval has passed. Spark particles are switched off every
 * frame and on only in frames that fire, so they flash with each shot.
 */
using UnityEngine;

public class Turret : Weapon {
    public AudioSource sfx_Source;

	private GameObject gameCam;
	private CarBody car;
	
	private GameObject bullet;
	private GameObject enemy;
	
	public GameObject turretObject;
	
	public float damping = 5;
	
	private Transform sparkParticles;
	
	public void _Start(){
        sfx_Source = gameObject.AddComponent<AudioSource>();
        sfx_Source.clip = Globals.instance.turretShot;
        sfx_Source.loop = false;
        sfx_Source.volume = PlayerPrefs.GetInt("sfx") * 0.01f;
        sfx_Source.spread = 360;
        sfx_Source.minDistance = 40;

		// Runs once per _Start, so a rate of 2 becomes 0.2 seconds between shots.
		rateOfFire *= 0.1f;
		
		gameCam = null;
		car = null;
		bullet = null;
		enemy = null;
		
		car = Globals.instance.carScript;
		lastShotFired = Time.time;
		gameCam = Globals.instance.gameCamera;
		
		// Expects the child path EndPoint/ParticleSpark under the turret.
		sparkParticles = transform.FindChild("EndPoint").transform.FindChild("ParticleSpark").transform;
		
		disableSparkParticles();
	}
	
	public void hideTurret(){
		turretObject.renderer.enabled = false;
	}
	
	public void showTurret(){
		turretObject.renderer.enabled = true;
	}
	
    public void setSFXVolume() {
        sfx_Source.volume = PlayerPrefs.GetInt("sfx") * 0.01f;
    }	
	
	public void _Update(bool isActive){
		if(isActive == false){ // not active
			disableSparkParticles();
			return;
		}
		
		// Sparks are cleared every active frame, so they only show in frames where a shot was
		// fired.
		disableSparkParticles();
		
		bullet = FindClosestBullet();
		enemy = FindClosestEnemy();
		
		if(enemy != null && enemy.GetComponent<ObstacleEnemy>() == null){
			Globals.instance.TargetLock.transform.position = new Vector3(enemy.transform.position.x, enemy.transform.position.y, enemy.transform.position.z-1);
			Globals.instance.TargetLock.renderer.enabled = true;
			Globals.instance.TargetLock_Animation.TurnOn();
			
			// Only the yaw toward the enemy is kept, shifted by -90 degrees. The slerp eases
			// toward it at damping * deltaTime, then local x and z are zeroed to keep the turret
			// level.
			Quaternion rotation = Quaternion.LookRotation(enemy.transform.position - transform.position);
			rotation.eulerAngles = new Vector3(0, rotation.eulerAngles.y - 90f, 0);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
			
			
			// The ammo check comes after aiming, so an empty turret still tracks and locks but
			// never fires.
			if(car.getMachineGunAmo() <= 0){
				return;
			}
			
			// Damage goes straight to the Enemy with no projectile, at most once per rateOfFire
			// seconds.
			if(isInFireRange(enemy.gameObject) 
				&& Time.time - rateOfFire > lastShotFired) {
				Debug.DrawRay(transform.position, enemy.transform.position - transform.position, new Color(255,0,0), 0.1f);
				
				lastShotFired = Time.time;
				
				Enemy e = enemy.GetComponent<Enemy>();
				e.removeHealth(damage);
				
				car.removeMachineGunAmo(1);
                sfx_Source.Play();
				activateSparkParticles();
			}
		} else {
			disableSparkParticles();
			Globals.instance.TargetLock.renderer.enabled = false;
		}
	}
	
	private bool isInFireRange(GameObject go) {
		Vector3 distance = go.transform.position - transform.position;
		
		// A Dabora is measured from a point 20 units lower in z. One 25 units ahead in z counts as
		// 5 away, which gives 25, inside a range of 100.
		if(go.GetComponent<DaboraEnemy>() != null) { 
			distance -= new Vector3(0, 0, 20);
		}
		
		float sqrLen = distance.sqrMagnitude;

		// square the distance we compare it to
		if(sqrLen < range) {
			return true;
		}
		
		// Any out-of-range check also hides the shared lock marker.
		Globals.instance.TargetLock.renderer.enabled = false;
		return false;
	}
	
	public void activateSparkParticles() {
		if(!sparkParticles) { return; }
		
		ParticleEmitter[] pe = sparkParticles.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter em in pe) { em.emit = true; }
	}
	
	public void disableSparkParticles() {
		if(!sparkParticles) { return; }
		
		for(int i = 0; i<sparkParticles.childCount; i++) {
			sparkParticles.GetChild(i).GetComponent<ParticleEmitter>().emit = false;
		}
	}
}
