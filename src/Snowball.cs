using UnityEngine;

/// <summary>
/// Snowball hazard: its child "IceBall" waits until the car comes within distanceToShake along x,
/// then the camera shakes and the ball is pushed by pushForce. A hit damages the car and removes
/// the ball; reset puts it back where the level placed it.
/// </summary>
public class Snowball : Nature {
	public Vector2 pushForce;
	public float distanceToShake;

	Transform ball;
	Vector3 originPos;
	Quaternion originRot;
	bool released;

	void Start() {
		// The level loader places the ball before the first frame, so this keeps the loaded spot.
		ball = transform.FindChild("IceBall");
		originPos = ball.localPosition;
		originRot = ball.localRotation;
	}

	void Update() {
		if(released || Globals.instance.car == null)
			return;
		if(Mathf.Abs(Globals.instance.car.transform.position.x - ball.position.x) < distanceToShake) {
			released = true;
			Globals.instance.cameraScript.Shake();
			ball.rigidbody.isKinematic = false;
			ball.rigidbody.AddForce(new Vector3(pushForce.x, pushForce.y, 0));
		}
	}

	public void reset() {
		released = false;
		ball.rigidbody.velocity = Vector3.zero;
		ball.rigidbody.isKinematic = true;
		ball.localPosition = originPos;
		ball.localRotation = originRot;
		ball.renderer.enabled = true;
		ball.collider.enabled = true;
	}

	/// <summary>
	/// Hides the ball and turns off its collider; the object stays so that reset can restore it.
	/// </summary>
	public void removeSnowball() {
		ball.renderer.enabled = false;
		ball.collider.enabled = false;
	}
}
