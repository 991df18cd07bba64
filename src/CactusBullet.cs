/*
 * Resets a reused cactus bullet to a two-second life and one hit point.
 */
using UnityEngine;

public class CactusBullet : Bullet {

	public void _Start(){
		lifeTime = 2;
		createdTime = Time.time;
		bulletHealth=1;
		sfx_Clip = Globals.instance.cactus_bulletExplosion;
	}
}
