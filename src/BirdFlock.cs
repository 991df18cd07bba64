/*
 * Keeps a group of bird objects idling in place. When something enters this object's trigger, they
 * fly off in tweened arcs toward one randomly chosen side, and reset puts them back. Start records
 * each bird's starting position only on its first run, so later Start calls just restart the idle
 * loop. reset depends on those recorded positions.
 */
using UnityEngine;

public class BirdFlock : enviroment {

	public GameObject[] birds;
	/// <summary>
	/// Filled only by the first Start call and read by reset, so reset must not run before Start
	/// has run once.
	/// </summary>
	Vector3[] positions;
	/// <summary>
	/// Set by fly and cleared only by reset, so the flock takes off at most once between resets.
	/// </summary>
	bool flied;
	private bool firstTime = true;

	void Start () {
		if(firstTime) {
			positions = new Vector3[birds.Length];
			for(int i=0;i < birds.Length;i++) {
				birds[i].animation["SmallBird_Idle"].wrapMode = WrapMode.Loop;
				birds[i].animation.Play("SmallBird_Idle");
				birds[i].animation["SmallBird_Idle"].speed = 0.4f;
				positions[i] = birds[i].transform.position;
			}
			firstTime = false;
		} else {
			for(int i=0;i < birds.Length;i++) {
				birds[i].animation["SmallBird_Idle"].wrapMode = WrapMode.Loop;
				birds[i].animation.Play("SmallBird_Idle");
				birds[i].animation["SmallBird_Idle"].speed = 0.4f;
			}
		}
	}
	public void reset() {
		flied = false;
		for(int i=0;i < birds.Length;i++) {
			birds[i].transform.position = positions[i];
			birds[i].animation["SmallBird_Idle"].wrapMode = WrapMode.Loop;
			birds[i].animation.Play("SmallBird_Idle");
			birds[i].animation["SmallBird_Idle"].speed = 0.4f;
		}

	}
	void OnTriggerEnter() {
		if(!flied) {
			fly();
		}
	}

	void fly() {
		flied = true;
		// The int overload of Random.Range excludes its upper bound and returns 0 or 1, so LR ends
		// as -1 or 1 and mirrors the Z part of both tween legs.
		float LR = Random.Range(0, 2);
		if(LR <1) LR = -1;
		else LR = 1;

		for(int i=0;i < birds.Length;i++) {
			GoTweenFlow flow = new GoTweenFlow();
			birds[i].animation["SmallBird_Fly"].wrapMode = WrapMode.Loop;
			birds[i].animation["SmallBird_Fly"].speed = 5f;
			birds[i].animation.Play("SmallBird_Fly");
			// Each bird gets its own start delay of 0 to 0.4 s so the flock does not move in
			// lockstep; the second leg is inserted 0.45 s after the first, overlapping its 1 s
			// run.
			float random = Random.Range(0f,0.4f);
			GoTween a1 = new GoTween( birds[i].transform, 1f, new GoTweenConfig().position( new Vector3(60f, 20f, LR*60f) , true));
			a1.easeType = GoEaseType.SineIn;
			GoTween b1 = new GoTween( birds[i].transform, 2.4f, new GoTweenConfig().position( new Vector3(-90f, 120f, LR*90f), true));
			b1.easeType = GoEaseType.SineIn;
			
			flow.insert( 0f+random, a1);
			flow.insert( 0.45f+random, b1);
			
			flow.play();
		}
	}
}
