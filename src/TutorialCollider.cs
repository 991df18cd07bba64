/*
 * Latches a flag when any collider enters this trigger; only Start clears it.
 */
using UnityEngine;

public class TutorialCollider : MonoBehaviour
{
	public bool collidedWithCar;

	// Use this for initialization
	void Start ()
	{
		collidedWithCar = false;
	}

	void OnTriggerEnter (Collider collision)
	{
		collidedWithCar = true;
	}

	public bool _isTriggered ()
	{
		return collidedWithCar;
	}
}
