/*
 * Repair pickup. Only when sfx_Source is null, it sets up an AudioSource with 360 spread that
 * plays the repair pickup clip.
 */
using UnityEngine;

public class Repair : Collectible {

	// Use this for initialization
	void Start () {
		if(sfx_Source == null){
			sfx_Source = gameObject.AddComponent("AudioSource") as AudioSource;
			
			sfx_Source.clip = Globals.instance.PickRepair;
			sfx_Source.loop = false;
			sfx_Source.volume = PlayerPrefs.GetInt("sfx")*0.01f;
			sfx_Source.playOnAwake = false;
			sfx_Source.spread = 360;
			sfx_Source.minDistance = 45;
			sfx_Source.pitch = 1f;
		}
	}
}
