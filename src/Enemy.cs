/*
 * Base for enemies, holding health, damage, score and range fields and the checks that subclasses
 * run each frame. Damage lowers health with no lower bound, and any health of zero or less counts
 * as dead. removeEnemy swaps the enemy for a pooled DNA icon at its position and deactivates it.
 */
using UnityEngine;

public class Enemy : MainObjects {

	public AudioSource sfx_Source;

	public int health = 5;
	protected int backup_health;

	public int damage;
	
	public float searchRadius;
	//If enemy is in this radius, she will be searching for the other object.
	public float PositionZValue;
	public int killScore;
	private GameObject DNAPlane;

	protected bool dieAnimationDone;

	public bool hasLifeBar = true;

	private bool alwaysShowVisualRadius;

	private bool perpendicular;


	public void reactivateEnemy(){
		gameObject.SetActive(true);
	}

  public bool isNearby(CarBody car){
		// The check is an inclusive straight-line distance in 3D, so with radius 50 a car exactly
		// 50 away counts as nearby.
		if(Vector3.Distance(transform.position, car.transform.position) <= searchRadius){
			return true;
		}
		return false;
	}

	public bool isOutOfRange(CarBody car){
		// Only x is compared: with radius 50, an enemy at x 100 is out of range once the car
		// reaches x 150.
		if(transform.position.x - (car.transform.position.x) <= -searchRadius){
			return true;
		}
		return false;
	}

	public bool isDieAnimationDone(){
		return dieAnimationDone;
	}

	public void removeHealth(int bulletdamage){
		health -= bulletdamage;
	}

	public bool isDead(){
		if(health <= 0){
			return true;
		}
		return false;
	}

	public void removeEnemy(){
		GameObject dnaPlaneObj = ObjectPool.instance.GetObjectForType("DNA_Icon", true);

		if(dnaPlaneObj!=null){
			if(dnaPlaneObj.GetComponent<TrailRenderer>() != null)
				dnaPlaneObj.GetComponent<TrailRenderer>().enabled = true;

			dnaPlaneObj.transform.position = transform.position;
			dnaPlaneObj.GetComponent<DNAIcon>().Start();
		}

		this.gameObject.active = false;
	}

	public int getHealth(){
		return health;
	}

	public int getDamage(){
		return damage;
	}

	public int getKillScore(){
		return killScore;
	}

	public void setKillScore(int n){
		killScore = n;
	}

	public bool isVisualRadiusAlwaysVisible(){
		return alwaysShowVisualRadius;
	}

	public void setalwaysRadiusVisibility(bool t){
		alwaysShowVisualRadius = t;
	}
	public bool isPerpendicular(){
		return perpendicular;
	}
	
	public void setPerpendicular(bool t){
		perpendicular = t;
	}
	
	public void playSound(AudioClip clip){
		if(this.gameObject.GetComponent<AudioSource>() != null){
			sfx_Source = this.gameObject.GetComponent<AudioSource>();
		}else{
			sfx_Source = this.gameObject.AddComponent<AudioSource>();
		}
		sfx_Source.clip = clip;
		// Unlike the explosion classes, this clip loops until the source is changed or stopped.
		sfx_Source.loop = true;
		sfx_Source.volume = PlayerPrefs.GetInt("sfx") *.01f;
		sfx_Source.Play();
		sfx_Source.playOnAwake = false;
	}

}
