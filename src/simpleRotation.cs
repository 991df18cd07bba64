/*
 * Spins the object 360 degrees about z per seconds, endlessly; CCW negates the turn to reverse it.
 */
using UnityEngine;

public class simpleRotation : MonoBehaviour {
    public bool CCW;
    int rot = 360;
    public float seconds = 18f;
	void Start () 
    {
        if (CCW == true)
            rot *= -1;
        Go.to(transform, seconds, new GoTweenConfig()
 	 	   .localRotation(new Vector3(0, 0, rot), false)
           .setIterations(-1));
	}
}
