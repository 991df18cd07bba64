/*
 * Spins two background circles in opposite directions with looping GoKitLite rotations. It also
 * shows the English or Arabic logo according to the saved language.
 */
using UnityEngine;

public class circlesBackground : MonoBehaviour {

	public float circleOneSpeed = 18f;
	public float circleTwoSpeed = 25f;
	public Transform CircleOne;
	public Transform CircleTwo;
	public GameObject arabicBgLogo;
	public GameObject englishBgLogo;
	// Use this for initialization
	void Start () {
		GoKitLite.init();
		// The second argument is the duration of one full turn, so a larger circleOneSpeed spins
		// more slowly.
		GoKitLite.instance.rotationTo(CircleOne, circleOneSpeed, new Vector3( 0, 0, 360 ), 0f, GoKitLiteEasing.Linear.EaseNone, true).setLoopType(GoKitLite.LoopType.RestartFromBeginning,-1);
		GoKitLite.instance.rotationTo(CircleTwo, circleTwoSpeed, new Vector3( 0, 0, -360 ), 0f, GoKitLiteEasing.Linear.EaseNone, true).setLoopType(GoKitLite.LoopType.RestartFromBeginning,-1);
	}

	public void updateBackgroundLogo(){
		// A missing key reads as 0; any stored value other than Language.ENGLISH shows the Arabic
		// logo.
		if(PlayerPrefs.GetInt("language") == (int)Language.ENGLISH){
			arabicBgLogo.SetActive(false);
			englishBgLogo.SetActive(true);
		}
		else{
			arabicBgLogo.SetActive(true);
			englishBgLogo.SetActive(false);
		}
	}
	
}
