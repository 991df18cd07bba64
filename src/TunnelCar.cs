/*
 * Moves a car around a curved tunnel by rotating and translating its own transform each frame,
 * scaled by speedMultiplier. The speed climbs toward maxSpeed on its own and drops while Down
 * Arrow is held. Holding Space plays the shooting animation on Hands, turns on every particle
 * emitter under particles and shakes body. Releasing Space restores the ready animation and stops
 * the sparks.
 */
using UnityEngine;
using System;

public class TunnelCar : MonoBehaviour {

	public float speedMultiplier = 1f;
	public float maxSpeed = 0.75f;
	public GameObject body;
	public GameObject particles;
	public GameObject Hands;
	public float RampScaleMultiplier = 2f;
	public float carEasing = 0.5f;

	private Vector3 rotationV;
	private Vector3 positionV;

	// Use this for initialization
	void Start () {
		stopGunSparks();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.DownArrow)) {
			// Each held frame subtracts 0.02 plus a tiny share of the speed. Once the speed is
			// below 0.1 it snaps to 0.
			if(speedMultiplier >= 0.1f) 
				speedMultiplier-=0.02f + speedMultiplier * 0.0001f;
			else
				speedMultiplier = 0;
		}

		if(Input.GetKey(KeyCode.Space)) {
			Hands.animation.CrossFade("ShootingWeapon");
			emitGunSparks();
			Shake();
		} if(Input.GetKeyUp(KeyCode.Space)) {
			Hands.animation.CrossFade("ReadyWeapon");
			stopGunSparks();
		}

		// Shake animation
		if (shake_intensity > 0){
			body.transform.rotation = new Quaternion(
				originRotation.x + UnityEngine.Random.Range(-shake_intensity,shake_intensity) * 0.1f,
				originRotation.y + UnityEngine.Random.Range(-shake_intensity,shake_intensity) * 0.1f,
				originRotation.z + UnityEngine.Random.Range(-shake_intensity,shake_intensity) * 0.1f,
				originRotation.w + UnityEngine.Random.Range(-shake_intensity,shake_intensity) * 0.1f);
			// With Shake's values, the intensity goes from 0.0187 to below 0 in one frame. The
			// body jitters only on frames where Shake was just called, such as while Space is
			// held.
			shake_intensity -= shake_decay;
		} else {
			// A Lerp factor of 3, 4 or 5 clamps to 1, so the body jumps straight back to no rotation.
			body.transform.rotation = new Quaternion(Mathf.Lerp(body.transform.rotation.x, 0, 3), 
			                                       Mathf.Lerp(body.transform.rotation.y, 0, 4), 
			                                       Mathf.Lerp(body.transform.rotation.z, 0, 4), 
			                                       Mathf.Lerp(body.transform.rotation.w, 1, 5));
		}


		// These steps are per frame, not scaled by time. At speedMultiplier 0.5 and
		// RampScaleMultiplier 2, each frame turns -1 degree about y and moves -2.778 units along
		// local y.
		rotationV= new Vector3(0,-2.0f * speedMultiplier, 0);
		positionV = new Vector3(0, -2.778f * RampScaleMultiplier * speedMultiplier, 0);

		if(speedMultiplier < maxSpeed)
			speedMultiplier+=0.015f - speedMultiplier * 0.001f;
		updateCarPosition();
	}

	public void Shake() {
		if(!shaking) {
			originPosition = body.transform.position;
			originRotation = body.transform.rotation;
			shake_intensity = .0187f;
			shake_decay = 0.02f;
		}
	}
	
	private bool shaking;
	public float shake_decay;
	public float shake_intensity;
	private Vector3 originPosition;
	private Quaternion originRotation;
	
	private void updateCarPosition() {
		transform.Rotate(rotationV);
		transform.Translate(positionV);
	}
	
	private void emitGunSparks() {
		// GetComponentsInChildren also includes an emitter on particles itself.
		ParticleEmitter[] p = particles.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter pe in p) {
			pe.emit = true;
		}
	}

	private void stopGunSparks() {
		ParticleEmitter[] p = particles.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter pe in p) {
			pe.emit = false;
		}
	}
}
