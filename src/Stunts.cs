/*
 * A MainObjects subclass whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class Stunts : MainObjects
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
