/*
 * Resets a reused bullet to an eight-second life, three hit points and a kill reward of 10.
 */
using UnityEngine;

public class BirdBullet : Bullet {

	
	public void _Start(){
		lifeTime = 8;
		createdTime = Time.time;
		bulletHealth=3;
		killscore=10;
		sfx_Clip = Globals.instance.dandelion_bulletExplosion;
	}

	
}
