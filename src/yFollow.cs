using UnityEngine;

/// <summary>
/// strength sets how much of the camera's Y motion the object copies.
/// </summary>
public class yFollow : MonoBehaviour {
	//attach this script on each object that you want to follow Y position
	public float strength=1;
}	
