/*
 * Static obstacle enemy that loops an idle animation after a random delay. When its health is used
 * up, it hides its mesh, spawns a pooled mushroom explosion and plays a mine explosion clip.
 */
using UnityEngine;
using System.Collections;

public class ObstacleEnemy : Enemy {
	public string idle;

	bool dieMode;

	bool front;

	public GameObject mesh;

	float rand;

	public void Start () {
		mesh.renderer.enabled = true;
		// Health is reset to 5 on every Start, whatever the inspector holds.
		health = 5;
		dieAnimationDone = false;
		dieMode = false;

		if(this.gameObject.GetComponent<AudioSource>() != null){
			sfx_Source = this.gameObject.GetComponent<AudioSource>();
		}else{
			sfx_Source = this.gameObject.AddComponent<AudioSource>();
		}
			sfx_Source.clip = Globals.instance.mineExplosion;
			sfx_Source.loop = false;
			sfx_Source.volume = PlayerPrefs.GetInt("sfx") *.01f;
		sfx_Source.spread = 360; 
		sfx_Source.minDistance = 30;
			sfx_Source.playOnAwake = false;

		this.animation.wrapMode = WrapMode.Loop;

		// A delay of 0 to 1 s keeps neighbouring obstacles from animating in step.
		rand = Random.Range(0f, 1f);
		StartCoroutine(delayedPlay());
	}

	IEnumerator delayedPlay(){

		yield return new WaitForSeconds(rand);
		this.animation.Play(idle);
	}

	public void Update () {
		if(isDead()){
			if(dieMode == false){

				dieMode = true;
				
				GameObject mushroomExplosion;
				mushroomExplosion = ObjectPool.instance.GetObjectForType ("MushroomExplosion", true);
				mesh.renderer.enabled = false;

				if(mushroomExplosion!=null){
					mushroomExplosion.transform.position = transform.position;
					mushroomExplosion.GetComponent<MushroomExplosion>()._Start();
				}

				sfx_Source.Play();
			}else if(sfx_Source.isPlaying == false){
				dieAnimationDone = true;
			}
		}
	}

	private void attackCar(){

	}

	public bool isFront(){
		return front;
	}

	public void setFront(bool t){
		front = t;
	}
}
