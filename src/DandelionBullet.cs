/*
 * Resets a reused bullet to a four-second life, one hit point and the dandelion explosion sound.
 */
using UnityEngine;

public class DandelionBullet : Bullet {

	public void _Start(){
		lifeTime = 4;
		createdTime = Time.time;
		bulletHealth=1;
		sfx_Clip = Globals.instance.dandelion_bulletExplosion;
	}
}
