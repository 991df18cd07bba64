/*
 * Base for car weapons: damage, fire rate, range and a shared enemy list, plus nearest-target
 * searches. Every range here is a squared distance. updateWeapon sets range and a search radius
 * 1.5 times larger. The enemy searches skip missing, inactive and dead entries, and they measure
 * some enemy types from shifted points. Subclasses use lastShotFired and rateOfFire to space their
 * shots.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	public int damage;
	public int bullets;
	public float range; // 100 == 10 units
	
	public float rangeOfSearch;
	
	public float rateOfFire;
	
	protected float lastShotFired;
	
	/// <summary>
	/// Set from outside through setEnemies; both enemy searches return null until it is set.
	/// </summary>
	public GameObject[] enemies;
	
	public int getDamage(){
		return damage;
	}
	
	public void setEnemies(GameObject[] en){
		enemies = en;
	}
	
	public GameObject FindClosestEnemy() {
		if(enemies == null) { return null; }
		GameObject closestEnemy = null;
		// The search starts at rangeOfSearch, so only enemies whose squared distance is below it
		// can be chosen. A strict less-than keeps the earlier of two equal distances.
		float closestDist = rangeOfSearch;
		Vector3 position = transform.position;
		
		foreach(GameObject go in enemies) {
			if(go == null || !go.active) { continue; }
			// Assumes every listed object carries an Enemy component.
			if(go.GetComponent<Enemy>().isDead()) { continue; }
			
			Vector3 distance;
			
			if(go.GetComponent<BladeEnemy>() != null) {
				// Blade enemies are measured from 2 units below their pivot, and Dabora enemies
				// from 30 units lower in z.
				distance = go.transform.position - new Vector3(0,2,0) - position;
			} else if(go.GetComponent<DaboraEnemy>() != null) {
				distance = go.transform.position - new Vector3(0,0,30) - position;
			} else if(go.GetComponent<ObstacleEnemy>() != null) {
				// Obstacles get a squared distance of 3e12, above any normal search radius, so
				// they are in effect never chosen.
				distance = new Vector3(1000000.0f, 1000000.0f, 1000000.0f);
			} else {
				distance = go.transform.position - position;
			}
		
			float sqrLen = distance.sqrMagnitude;

			// square the distance we compare it to
			if(sqrLen < closestDist) {
				closestEnemy = go;
				closestDist = sqrLen;
			}
		}

		return closestEnemy;
	}
	
	public GameObject FindClosestEnemy(bool t) {
		if(enemies == null) { return null; }
		GameObject closestEnemy = null;
		float closestDist = rangeOfSearch;
		Vector3 position = transform.position;
		
		foreach(GameObject go in enemies) {
			if(go == null || !go.active) { continue; }
			if(go.GetComponent<Enemy>().isDead()) { continue; }
			
			Vector3 distance;
			
			if(go.GetComponent<BladeEnemy>() != null) {
				// Past z 90, subtracting (0,0,-z) doubles z. A blade at z 100 is measured as if at
				// z 200, which pushes it out of range.
				if(go.transform.position.z > 90){
					distance = go.transform.position - new Vector3(0,0,-go.transform.position.z) - position;
				} else {
					distance = go.transform.position - position;
				}
			} else if(go.GetComponent<DaboraEnemy>() != null) {
				distance = go.transform.position - new Vector3(0,0,30) - position;
			} else if(go.GetComponent<ObstacleEnemy>() != null) {
				distance = new Vector3(1000000.0f, 1000000.0f, 1000000.0f);
			} else {
				distance = go.transform.position - position;
			}
		
			float sqrLen = distance.sqrMagnitude;

			// square the distance we compare it to
			if(sqrLen < closestDist) {
				closestEnemy = go;
				closestDist = sqrLen;
			}
		}

		return closestEnemy;
	}
	
	public void updateWeapon(float rof, int dam, float r){
		rateOfFire = rof;
		damage = dam;
		range = r;
		// rangeOfSearch is a squared value too. A range of 100 (10 units) gives 150, which is
		// about 12.2 units.
		rangeOfSearch = r * 1.5f;
	}
	
	public GameObject FindClosestBullet() {
		// Scans every object tagged Bullet on each call, using the same squared rangeOfSearch
		// limit.
		GameObject[] taggedBullets = GameObject.FindGameObjectsWithTag("Bullet");
		GameObject closestBullet = null;
		float closestDist = rangeOfSearch;
		Vector3 position = transform.position;
		foreach(GameObject go in taggedBullets) {
			if(go == null) { continue; }
			
			Vector3 distance = go.transform.position - position;
	
			float sqrLen = distance.sqrMagnitude;

			// square the distance we compare it to
			if(sqrLen < closestDist) {
				closestBullet = go;
				closestDist = sqrLen;
			}
		}

		return closestBullet;
	}

}
