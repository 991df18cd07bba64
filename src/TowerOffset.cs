/*
 * Carries per-object moveX, moveY and skip values set in the inspector, with no behaviour of its
 * own.
 */
using UnityEngine;

public class TowerOffset : MonoBehaviour {

	public float moveX = 0f, moveY = 0f;
	public bool skip;
}
