/*
 * Plays a short particle burst and an optional sound, then hands its object back to the object
 * pool. _Start must run on each use: it clears waitForSound and starts ExplodeOnce, which emits
 * for 0.3 seconds and then sets waitForSound so Update can pool the object once any sound is done.
 */
using UnityEngine;
using System.Collections;

public class BirdBulletExplosion : MonoBehaviour {
	private AudioSource sfx_Source;
	private bool waitForSound;
	private bool soundSet;
	
	public void _Start(){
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
		if(gameObject.GetComponent<AudioSource>()!=null)
			sfx_Source = gameObject.GetComponent<AudioSource>();
		else
			sfx_Source = gameObject.AddComponent<AudioSource>();
			
		// A clip left on the source by an earlier use of this pooled object is kept, so the clip
		// passed in is then ignored.
		if(sfx_Source.clip!=null){
		}else{
			sfx_Source.clip = clip;
		}
		
		sfx_Source.loop = false;
		// The sfx preference is scaled by 0.01, e.g. 80 gives volume 0.8.
		sfx_Source.volume = PlayerPrefs.GetInt("sfx")*0.01f;
		
		sfx_Source.spread = 360f;
		sfx_Source.minDistance = 30;
		sfx_Source.Play();
		
		sfx_Source.playOnAwake = false;
		soundSet = true;
	}
}
