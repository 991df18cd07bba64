/*
 * Runs a short pooled explosion effect. Child particle emitters emit for 0.3 s, then Update
 * returns the object to the pool when the sound from playSound stops, or right away if playSound
 * never ran on it.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {

	private AudioSource sfx_Source;
	private bool waitForSound;
	private bool soundSet;

	public void _Start(){
		waitForSound = false;
		soundSet = false;

		StartCoroutine(ExplodeOnce());

}

	IEnumerator ExplodeOnce(){
		ParticleEmitter[] emitters = transform.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter pe in emitters){
			pe.emit = true;
		}
		yield return new WaitForSeconds(.3f);
		
		foreach(ParticleEmitter pe in emitters){
			pe.emit = false;
		}

		waitForSound = true;
	}

	void Update(){

		// Stays active until the burst ends, then until any sound set has stopped.
		if(waitForSound == false){
			return;
		}

		if(sfx_Source != null){
			if(sfx_Source.isPlaying == false){
				ObjectPool.instance.PoolObject(gameObject);
			}
		}else{
			ObjectPool.instance.PoolObject(gameObject);
		}
	}

	public void playSound(AudioClip clip){
		if(this.gameObject.GetComponent<AudioSource>() != null){
			sfx_Source = this.gameObject.GetComponent<AudioSource>();
		}else{
			sfx_Source = this.gameObject.AddComponent<AudioSource>();
		}
		sfx_Source.clip = clip;
		// Loop is off, so the clip ends, isPlaying turns false and Update can pool the object.
		sfx_Source.loop = false;
		sfx_Source.volume = PlayerPrefs.GetInt("sfx") *.01f;
		sfx_Source.Play();
		sfx_Source.playOnAwake = false;
		soundSet = true;
	}
}
