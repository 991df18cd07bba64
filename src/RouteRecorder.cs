using UnityEngine;

/// <summary>
/// Records the car's route: each Add keeps the car's state as a CarPoint component on this object,
/// so GetComponents&lt;CarPoint&gt;() gives the route in order.
/// </summary>
public class RouteRecorder : MonoBehaviour {

	public void Add(GameObject car, float input, int gear) {
		CarPoint point = gameObject.AddComponent<CarPoint>();
		point.pos = car.transform.position;
		point.rot = car.transform.rotation;
		point.vel = car.rigidbody.velocity;
		point.accel = input;
		point.gear = gear;
	}
}
