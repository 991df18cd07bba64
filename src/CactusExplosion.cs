/*
 * Plays a short particle burst and an optional one-shot sound, then returns its object to the
 * pool. _Start must run on each use; ExplodeOnce emits for 0.3 seconds and then lets Update pool
 * the object as soon as no sound is playing.
 */
using UnityEngine;
using System.Collections;

public class CactusExplosion : MonoBehaviour {
	private AudioSource sfx_Source;
	private bool waitForSound;
	private bool soundSet;
	
	public void _Start(){
		// On reuse, waitForSound is still true from the previous run; without this reset, Update
		// would pool the object again before the burst.
		waitForSound=false;
		soundSet = false;
		StartCoroutine(ExplodeOnce());
	}
	
	IEnumerator ExplodeOnce()
	{
		ParticleEmitter[] emitters;
		emitters = transform.GetComponentsInChildren<ParticleEmitter>();
 
		for (int i=0; i < emitters.Length; i++)
		{
			emitters[i].emit = true;
		}
 
		yield return new WaitForSeconds(.3f);
 
		for (int i=0; i < emitters.Length; i++)
		{
			emitters[i].emit = false;
		}
		
		waitForSound=true;
	}
	
	void Update(){
		// Waits until emission ends, then until any sound set has stopped.
		if(!waitForSound)
			return;
	
		if(sfx_Source!=null){
			if(!sfx_Source.isPlaying)
				ObjectPool.instance.PoolObject(gameObject);
		}else{
			ObjectPool.instance.PoolObject(gameObject);
		}
	}
	
	public void playSound(AudioClip clip){
		if(gameObject.GetComponent<AudioSource>()!=null){
			sfx_Source = gameObject.GetComponent<AudioSource>();
		}else{
			sfx_Source = gameObject.AddComponent<AudioSource>();
		}
		// Each call replaces the clip, so a reused explosion plays the sound passed this time.
		sfx_Source.clip = clip;
		
		sfx_Source.loop = false;
		// The sfx preference is scaled by 0.01, e.g. 60 gives volume 0.6.
		sfx_Source.volume = PlayerPrefs.GetInt("sfx")*0.01f;
		sfx_Source.Play();
		
		sfx_Source.playOnAwake = false;
		soundSet = true;
	}
}
