/*
 * Enemy subclass whose start and trigger handlers are empty, leaving only inherited Enemy
 * behavior.
 */
using UnityEngine;

public class GrassEnemy : Enemy {

	public void _Start () {
		
		
	}
	void OnTriggerEnter(Collider collision) {
		
	}
	
}
