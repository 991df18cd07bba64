/*
 * Hitscan lightning weapon. It damages its target the moment it fires, then draws a jittering bolt
 * of particles to the target for strikeTime seconds. _Start makes a fixed set of zigs particles
 * once and keeps the array. Each _Update call either redraws that array along the path or ends the
 * bolt and looks for a new target. It then fires when the target is in range and the fire interval
 * has passed. _Update(bool) only redraws or ends the current bolt; it does not search or fire.
 */
using UnityEngine;

public class TeslaBolt : Weapon {
    public AudioSource sfx_Source;

	private Transform target;
	private CarBody car;
	
	public int zigs = 100;
    public float strikeTime = 1;
	public float speed = 1f;
	public float scale = 1f;
	public bool front = true;
	
	private Perlin noise;
	private float oneOverZigs;
	
	public GameObject leftTesla;
	
	private Particle[] particles;
	
	public void _Start(){
		damage *= 10;
        sfx_Source = gameObject.AddComponent<AudioSource>();
        sfx_Source.clip = Globals.instance.TeslaShot;
        sfx_Source.loop = false;
        setSFXVolume();

		lastShotFired = Time.time;
		
		// With 100 zigs this is 0.01, the step along the path between particles.
		oneOverZigs = 1.0f / zigs;
		// Turning off automatic emission and emitting zigs particles once gives a fixed array that
		// later frames only reposition.
		particleEmitter.emit = false;
		particleEmitter.Emit(zigs);
		particles = particleEmitter.particles;
		
		cancelTesla();
		
		car = Globals.instance.carScript;
		
	}
	
	public void hideTesla(){
		leftTesla.renderer.enabled = false;
	}
	
	public void showTesla(){
		leftTesla.renderer.enabled = true;
	}

    public void setSFXVolume() {
        sfx_Source.volume = PlayerPrefs.GetInt("sfx") * 0.01f;
    }
	
	public void _Update() {
		GameObject e = FindClosestEnemy(true);
		if(e != null) {
			print(e.name);
		}
		
		if(target != null) {
			print("target is not null " + target.name);
			
			// While a strike is showing, the early return blocks targeting and firing, so a new
			// shot comes at most once per strikeTime as well as per rateOfFire.
			if(Time.time - lastShotFired < strikeTime) {
				if(noise == null){
					noise = new Perlin();
				}
				
				// Each axis gets its own time multiplier, so the three noise samples move
				// independently.
				float timex = Time.time * speed * 0.1365143f;
				float timey = Time.time * speed * 1.21688f;
				float timez = Time.time * speed * 2.5564f;
				
				for(int i=0; i<particles.Length; i++){
					// Particle i sits at fraction i/zigs of the way from one unit along +x of the
					// weapon to the target. Noise is scaled by that same fraction, so the start
					// stays fixed and the jitter grows toward the target. With 100 zigs, particle
					// 50 is halfway along and gets half of scale.
					Vector3 position = Vector3.Lerp(transform.position + new Vector3(1,0,0), target.transform.position, oneOverZigs * i);
					Vector3 offset = new Vector3 (
						noise.Noise(timex + position.x, timex + position.y, timex + position.z),
						noise.Noise(timey + position.x, timey + position.y, timey + position.z),
						noise.Noise(timez + position.x, timez + position.y, timez + position.z)
					);
					
					position += (offset * scale * (i * oneOverZigs));
					
					particles[i].position = position;
					particles[i].color = Color.white;
					particles[i].energy = 1.0f;
				}
				particleEmitter.particles = particles;
				return;
			} else {
				cancelTesla();
				// When a strike ends on a dead target, aim passes to the nearest live enemy or is
				// cleared.
				if(target.GetComponent<Enemy>().isDead()) {
					if(e != null) {
						target = e.transform;
					} else {
						target = null;
						Globals.instance.TargetLock.renderer.enabled = false;
					}
				}
			}
		} else if(e != null) {
			target = e.transform;
		}
		
		// When no enemy is found, firing stops even if a target is still held.
		if(e == null) {
			Globals.instance.TargetLock.renderer.enabled = false;
			return;
		}
		
		
		if(target.GetComponent<ObstacleEnemy>() == null){
			if(isInFireRange(target.gameObject)){
				print ("is in fire range, shoot!");
				Globals.instance.TargetLock.transform.position = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z-1);
				Globals.instance.TargetLock.renderer.enabled = true;
				Globals.instance.TargetLock_Animation.TurnOn();
			
				// Damage is applied at once to the Enemy on the target. Resetting lastShotFired
				// also starts the next strikeTime window of bolt drawing.
				if(Time.time - rateOfFire > lastShotFired) {
					lastShotFired = Time.time;
                    sfx_Source.Play();
					car.removeTeslaGunAmo(1);
					
					Enemy targetEnemy = target.GetComponent<Enemy>();
					targetEnemy.removeHealth(damage);
				}
			} else {
				// An out-of-range target is dropped so the next frame can pick the nearest enemy
				// again.
				target = null;
				Globals.instance.TargetLock.renderer.enabled = false;
			}
		}
	}
	
	public void _Update(bool t) {
		if(target != null) {
			print ("target is not null " + target.name);
			
			if(Time.time - lastShotFired < strikeTime) {
				if(noise == null){
					noise = new Perlin();
				}
				
				float timex = Time.time * speed * 0.1365143f;
				float timey = Time.time * speed * 1.21688f;
				float timez = Time.time * speed * 2.5564f;
				
				for(int i=0; i<particles.Length; i++){
					Vector3 position = Vector3.Lerp(transform.position + new Vector3(1,0,0), target.transform.position, oneOverZigs * i);
					Vector3 offset = new Vector3 (
						noise.Noise(timex + position.x, timex + position.y, timex + position.z),
						noise.Noise(timey + position.x, timey + position.y, timey + position.z),
						noise.Noise(timez + position.x, timez + position.y, timez + position.z)
					);
					
					position += (offset * scale * (i * oneOverZigs));
					
					particles[i].position = position;
					particles[i].color = Color.white;
					particles[i].energy = 1.0f;
				}
				particleEmitter.particles = particles;
			} else {
				cancelTesla();
				if(target.GetComponent<Enemy>().isDead()) {
					target = null;
					Globals.instance.TargetLock.renderer.enabled = false;
				}
			}
		}
	}
	
	public void cancelTesla(){
		// Clearing the emitter's particles removes the visible bolt; the kept array is written
		// back on the next strike.
		particleEmitter.particles = null;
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
