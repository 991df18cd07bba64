/*
 * Base for pooled projectiles. Update returns the bullet to the pool once lifeTime seconds have
 * passed since createdTime, or once its health reaches 0. removeBullet handles a hit. Awake runs
 * only once per object, so the subclasses shown reset createdTime and the other fields in their
 * own _Start.
 */
using UnityEngine;


public class Bullet : MonoBehaviour {
	protected float createdTime;
	public float lifeTime = 4;
	public float bulletHealth=1;
	private int damage;
	protected int killscore;
	protected AudioClip sfx_Clip;
	protected bool enemyBullet = true;
	
	void Awake () {
		createdTime = Time.time;		
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time-createdTime > lifeTime ||bulletHealth<=0){
			lightRemove();
		}
	}
	
	public void removeHealth(int damage){
		bulletHealth-=damage;
	}
	
	public int getEnemyDamage(){
		return damage;
	}
	
	public void setEnemyDamage(int d){
		damage = d;
	}
	
	public void lightRemove(){
		ObjectPool.instance.PoolObject(gameObject);
	}
	
	public void removeBullet(bool killscore_bool){
		// enemyBullet defaults to true, so a hit spawns an explosion at this spot carrying the
		// subclass's sound.
		if(enemyBullet){
			GameObject particle = ObjectPool.instance.GetObjectForType("BirdBulletExplosion", true);    
            if (particle != null)  
            {  
            	particle.transform.position = transform.position;
	            particle.GetComponent<BirdBulletExplosion>()._Start();
	            if(sfx_Clip!=null){
	            	particle.GetComponent<BirdBulletExplosion>().playSound(sfx_Clip);
	            }
			}
		}
		
		// When the player shoots the bullet down, a second explosion appears and the car gains
		// killscore DNA: 10 for a BirdBullet, 0 for subclasses that never set it.
		if(killscore_bool){
			GameObject explosion = ObjectPool.instance.GetObjectForType("Explosion", true);    
            if (explosion != null)  
            {  
            	explosion.transform.position = transform.position;
	            explosion.GetComponent<ExplosionAnimation>().Start();
			}
			Globals.instance.carScript.addDNA(killscore);
		}
		ObjectPool.instance.PoolObject(gameObject);
	}
}
