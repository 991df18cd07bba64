/*
 * Tree pickup holding three DNA objects. animateTaken plays the pickup sound, then a 0.3 s flow
 * scales the tree up to 1.5 and back to 1. When the flow finishes, the DNA renderers and particles
 * are switched off and the tree cross-fades to its taken animation. Collectible._Start switches
 * them back on when the tree is reused.
 */
using UnityEngine;

public class DNATree : Collectible {
	private GoTweenFlow Tree_Flow;
	public GameObject dna1;
	public GameObject dna2;
	public GameObject dna3;
	// Use this for initialization
	void Start () {
		if(sfx_Source == null){
			sfx_Source = gameObject.AddComponent("AudioSource") as AudioSource;
			
			sfx_Source.clip = Globals.instance.PickTree;
			sfx_Source.loop = false;
			sfx_Source.volume = PlayerPrefs.GetInt("sfx")*0.01f;
			sfx_Source.playOnAwake = false;
			sfx_Source.spread = 360;
			sfx_Source.minDistance = 45;
			sfx_Source.pitch = 1f;
		}
	}
	public void animateTaken(){
		sfx_Source.volume = PlayerPrefs.GetInt("sfx")*0.01f;
		sfx_Source.Play();
		GoTween ScaleUp = new GoTween(transform, 0.2f, new GoTweenConfig().scale(new Vector3(1.5f, 1.5f, 1f), false));
		ScaleUp.easeType = GoEaseType.ElasticOut;
		GoTween ScaleDown = new GoTween(transform, 0.1f, new GoTweenConfig().scale(new Vector3(1f, 1f, 1f), false));
		ScaleDown.easeType = GoEaseType.SineIn;
		Tree_Flow = new GoTweenFlow();
		Tree_Flow.insert(0,ScaleUp);
		// ScaleDown starts at 0.2 s, exactly when ScaleUp ends, so the two never overlap.
		Tree_Flow.insert(0.2f,ScaleDown);
		Tree_Flow.setOnCompleteHandler((c) => { dna1.renderer.enabled=false;
			dna2.renderer.enabled=false;
			dna3.renderer.enabled=false;
			dna1.transform.GetChild(0).particleEmitter.emit = false;
			dna2.transform.GetChild(0).particleEmitter.emit = false;
			dna3.transform.GetChild(0).particleEmitter.emit = false;
			animation.CrossFade("TreeTaken");
		});
		Tree_Flow.play();
	}
}
