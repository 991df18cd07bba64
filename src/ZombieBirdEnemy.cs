/*
 * A flying enemy that, once the car comes near while the bird is above it, dives, drops one pooled
 * bullet, and then climbs away. _Start prepares or resets it for reuse, and _Update runs the life
 * bar, the death steps, the movement and the removal once the bird is out of range. stop freezes
 * the bird until _Start runs again.
 */
using UnityEngine;
using System.Collections;

public class ZombieBirdEnemy : Enemy
{
	/// <summary>
	/// After the first _Start, later calls restore the recorded position and health instead of
	/// scaling health again.
	/// </summary>
	bool firstLoad = true;
	public float speed = 0.15f;
	private bool attackMode;
	private bool dieMode;
	/// <summary>
	/// Set once the bullet is dropped; from then on the bird climbs, so each attack drops at most
	/// one bullet.
	/// </summary>
	private bool throwBomb;
	public float bulletSpeed;
	private GameObject LifeBar;
	private int initialHealth;
	private float speedX;
	private float speedY;
	private Vector3 initialPos;
	private Animation driller_animation;
	private AnimationEvent shootEvent;
	private bool stopped;
	// Use this for initialization

	public void _Start()
	{
		// Child 0 of the life bar is the scaled fill; the renderer of child 1 is hidden when
		// health reaches zero.
		LifeBar=transform.FindChild("LifeBar").gameObject;

		if (!firstLoad){
			transform.position=initialPos;
			health=initialHealth;

		}else {

			firstLoad = false;
			// For example, health 10 becomes 100, which is also stored as initialHealth, the life
			// bar's denominator.
			health*=10;
			initialHealth = health;
			initialPos = transform.position;
		}
		// Reusing an existing AudioSource keeps repeated _Start calls from stacking components.
		if (gameObject.GetComponent<AudioSource>()!=null){
		sfx_Source = gameObject.GetComponent<AudioSource>();
		}else {
		sfx_Source = (AudioSource) gameObject.AddComponent("AudioSource");
		}
		sfx_Source.clip = Globals.instance.bird_sound;
		sfx_Source.loop=false;
		// The stored setting on a 0–100 scale becomes a 0–1 volume; 50 gives 0.5, and a missing
		// key gives 0.
		sfx_Source.volume=PlayerPrefs.GetInt("sfx")*0.01f;
		sfx_Source.playOnAwake=false;
		sfx_Source.minDistance=80;
		sfx_Source.spread=360;

		attackMode=false;
		throwBomb=false;
		dieMode=false;
		dieAnimationDone=false;
		LifeBar.transform.GetChild(1).renderer.enabled=true;
		this.animation.wrapMode = WrapMode.Loop;
		animation.Play("BirdFly");
		stopped=false;
	}

	public void stop(){
		animation.CrossFade("BirdFly");
		attackMode=false;
		throwBomb=false;
		stopped=true;
	}
	// Update is called once per frame
	public void _Update(){

		// While stopped, nothing updates, not even the life bar or the range check.
		if (stopped) return;
		if (health>0) {
		// The bar shrinks with health from width 8. For example, health 55 of 100 gives 440/100 = 4.4.
		LifeBar.transform.GetChild(0).localScale=new Vector3(8f*health/initialHealth,1,1);
		} else {

			LifeBar.transform.GetChild(0).localScale=new Vector3(0,1,1);
			LifeBar.transform.GetChild(1).renderer.enabled=false;
		}


		// Death takes two calls: the first sets dieMode, the second sets dieAnimationDone.
		if (isDead()) {
			if (dieMode==false){
				dieMode=true;
			}else {
			dieAnimationDone=true;
			}
			}

		else {
		// The attack starts only while the bird is higher than the car.
		if(attackMode==false && isNearby(Globals.instance.carScript))
		{

			if (transform.position.y-Globals.instance.car.transform.position.y>0){
				attackMode=true;
				speedX=0.3f;
				speedY=Mathf.Abs(Globals.instance.transform.position.y-transform.position.y)*0.03f;
				sfx_Source.Play();
			}
		}
		else if (attackMode==true) {

			speedX=0.3f;
			// While attacking, the vertical step is recomputed every frame at 0.01 per unit of
			// height; 20 units gives 0.2.
			speedY=Mathf.Abs(Globals.instance.transform.position.y-transform.position.y)*0.01f;
			if (throwBomb==false){
				// The bird descends only while it is more than 17 units above the car; otherwise
				// it flies level.
				if (transform.position.y-Globals.instance.car.transform.position.y>17){
					transform.position=new Vector3(transform.position.x-speedX, transform.position.y-speedY,transform.position.z);
				}else {
					transform.position=new Vector3(transform.position.x-speedX, transform.position.y,transform.position.z);
				}

			// The drop happens when the bird is less than 7 + 0.3 × car speed ahead of the car; at
			// speed 20 that is 13 units.
			if(transform.position.x-7 - Globals.instance.carScript.getSpeed()*0.3f< Globals.instance.carScript.transform.position.x){
				throwBomb=true;

				// If the pool returns null, throwBomb is already true, so this attack drops
				// nothing.
				GameObject bullet = ObjectPool.instance.GetObjectForType("Bird_bullet" , true);
				if (bullet != null) {

					bullet.transform.position= transform.position+ new Vector3(0,-4,0);
					Rigidbody rigid = bullet.rigidbody;
					rigid.constraints=RigidbodyConstraints.FreezePositionZ;
					rigid.velocity = new Vector3( 0, -27, 0 );
					// The component is added only once; damage and setup are reapplied each time
					// the bullet is reused.
					if (rigid.gameObject.GetComponent<BirdBullet>()==null) rigid.gameObject.AddComponent<BirdBullet>();
					rigid.gameObject.GetComponent<BirdBullet>().setEnemyDamage(damage);
					rigid.gameObject.GetComponent<BirdBullet>()._Start();

					ArrayList cols = new ArrayList();
					cols=Globals.instance.carScript.getCarColliders();
					// The collider on the bullet's first child is set to ignore every body and
					// wheel collider of the car.
					for(int i=0;i<cols.Count;i++){
						Physics.IgnoreCollision( (bullet.transform.GetChild(0)).collider, (Collider) cols[i]);
					}
					ArrayList wheels = new ArrayList();
					wheels= Globals.instance.carScript.getWheelColliders();
					for(int i=0;i<wheels.Count;i++){
						Physics.IgnoreCollision( (bullet.transform.GetChild(0)).collider, (Collider) wheels[i]);
					}
				}
			}

			}else {
				// After the drop, the bird keeps moving left while rising by speedY.
				transform.position=new Vector3(transform.position.x-speedX, transform.position.y+speedY,transform.position.z);
			}
		}

		if(isOutOfRange(Globals.instance.carScript))
			{
					removeEnemy();
			}
		}
	}
}
