/*
 * Nature subclass adding only a public force field, 50 by default.
 */
using UnityEngine;

public class WindForce : Nature
{
	public float force = 50f;
}
