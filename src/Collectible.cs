/*
 * Shared behavior for pickups: _Start readies the object for first use or reuse, _Update watches
 * it, and setTaken plays the pickup sound and lifts it away. The first _Start stores the start
 * height and child position. Later calls put those back, re-enable the box collider and restore
 * the floating flag, so a deactivated pickup can be shown again. A taken pickup tweens to 38 above
 * its start and is deactivated once it passes 32.
 */
using UnityEngine;

public class Collectible : MainObjects {
	public AudioSource sfx_Source;
	public float swingMax = 2;
	private float startY = 0;
	private bool taken = false;
	private GoTween anim;
	private GoTween animq;
	private GoKitLite.Tween bounce;
	private Vector3 childStartPos;
	private bool reloaded = false;
	private bool wasFloating;
	public int toAdd = 1;		
	public bool floating = true;
	public int id = 0;
	public void _Start () {
		GoKitLite.init();
		if(transform.GetChild(0).GetComponent<TrailRenderer>()!=null){
			transform.GetChild(0).GetComponent<TrailRenderer>().enabled = false;
		}
		
		// Tree pickups get their idle loop, collider, DNA renderers and particles back, undoing
		// what DNATree.animateTaken turns off.
		if(this.gameObject.GetComponent<DNATree>()!=null){
			gameObject.GetComponent<SphereCollider>().enabled = true;
			animation.wrapMode = WrapMode.Loop;
			animation.Play("TreeIdle");
			DNATree dna = this.gameObject.GetComponent<DNATree>();
			dna.dna1.renderer.enabled=true;
			dna.dna1.transform.GetChild(0).particleEmitter.emit = true;
			dna.dna2.renderer.enabled=true;
			dna.dna2.transform.GetChild(0).particleEmitter.emit = true;
			dna.dna3.renderer.enabled=true;
			dna.dna3.transform.GetChild(0).particleEmitter.emit = true;
			
		}
		
		gameObject.active = true;
		gameObject.SetActiveRecursively(true);
		if(!reloaded){
			startY = transform.position.y;
			childStartPos = transform.GetChild(0).position;
			reloaded = true;
			wasFloating = floating;
		}else{
			transform.position = new Vector3(transform.position.x, startY, transform.position.z);
			transform.GetChild(0).position = childStartPos;
			
			if(GetComponent<BoxCollider>()!=null){
				GetComponent<BoxCollider>().enabled = true;
			}
			floating = wasFloating;
		}
		taken =false;
		if(Globals.instance.HUD == null){
			Globals.instance.HUD = GameObject.FindGameObjectWithTag("HUD");
			Globals.instance.gameCamera = GameObject.FindGameObjectWithTag("MainCamera");
		}
		if(floating){
			animateUpDown();
		}
	}
	public void _Update () {
		if(!taken){
			// Clearing floating leaves the running bob tween alone; wasFloating brings the value
			// back on the next reuse.
			if(floating){
				floating = false;
			}
		}else{
			if(transform.position.y > startY + 32){
				gameObject.SetActive(false);
			}
			
		}
	}
	public void setTaken(){
		taken = true;
		sfx_Source.volume = PlayerPrefs.GetInt("sfx")*0.01f;
		sfx_Source.Play();
		Go.removeTween(animq);
		GoKitLite.instance.positionTo(transform, .3f, 
		                              new Vector3(transform.position.x, startY+38, transform.position.z), 0f, null);
	}
	void animateUpDown(){
		Go.removeTween(animq);
		// Bobs the first child to local y 2 with a tilt over 1 to 1.5 s, ping-ponging without end
		// (-1 iterations). The earlier tween is removed first so two never run together.
		animq = Go.to(transform.GetChild(0), 1f +  Random.Range(0f,0.5f), new GoTweenConfig()
		              .localPosition(new Vector3 (transform.GetChild(0).localPosition.x, 2, transform.GetChild(0).localPosition.z), false)
		              .setEaseType(GoEaseType.SineInOut)
		              .localRotation(new Vector3(10, 40, 7), false)
		              .setIterations(-1, GoLoopType.PingPong));
	}
}
