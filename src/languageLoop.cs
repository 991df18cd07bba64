/*
 * Saves the tapped language in PlayerPrefs key "language" (1 Arabic, 0 English), then loads scene
 * index 1.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class languageLoop : MonoBehaviour {
	
	public TouchButton arabic;
	public TouchButton english;
	
	void Update () {
	
		if(arabic.isReleased())
		{
			PlayerPrefs.SetInt("language",1);
			Application.LoadLevel(1);
		}
		
		if(english.isReleased())
		{
			PlayerPrefs.SetInt("language",0);
			Application.LoadLevel(1);
		}

	}
}
