/*
 * Pulses the object's material alpha between its current value and 0.5 in half-second ping-pong
 * swings, keeping the original RGB.
 */
using UnityEngine;

public class flashing : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Go.to( transform, 0.5f,new GoTweenConfig().materialColor( new Color(transform.renderer.material.color.r,transform.renderer.material.color.g, transform.renderer.material.color.b,0.5f) ).setIterations(-1,GoLoopType.PingPong ).setEaseType(GoEaseType.SineInOut) );
	}
	
}
