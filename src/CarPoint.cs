/*
 * Plain data holder for a car's position, rotation, velocity, acceleration and gear.
 */
using UnityEngine;

public class CarPoint : MonoBehaviour {
	public Vector3 pos;
	public Quaternion rot;
	public Vector3 vel;
	public float accel;
	public int gear;
}
