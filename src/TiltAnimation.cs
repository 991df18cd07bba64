using UnityEngine;

public class TiltAnimation : MonoBehaviour
{
	public AnimationEvent AE;
	
	// Car Tutorial animation. Deactivate the object shortly before the animation is done
	void Start ()
	{
		
		AE = new AnimationEvent ();
		// The event fires at 86% of the clip, so a 2.0 s clip calls AAInCar at 1.72 s.
		AE.time = this.animation ["AAAInCar"].clip.length * 0.86f;
		AE.functionName = "AAInCar";
		this.animation ["AAAInCar"].clip.AddEvent (AE);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void AAInCar ()
	{
		this.gameObject.SetActive(false);
	}
}
