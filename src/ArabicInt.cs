/*
 * Holds an inspector-assigned array of strings on a scene object and has no behaviour of its own.
 */
using UnityEngine;

public class ArabicInt : MonoBehaviour {

	public string[] Int;
}
