/*
 * Empty marker component that Missile uses to find its visible mesh child.
 */
using UnityEngine;

public class MissileMesh : MonoBehaviour {
}
