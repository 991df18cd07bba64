using UnityEngine;

/// <summary>
/// Fades each credit line in from transparent, each starting 0.2s after the one before (the fifth
/// line starts at 0.8s).
/// </summary>
public class creditsLoop : menuManager {

	public TextMesh[] Texts;
	// Use this for initialization
	public void _Start () 
	{
		for (int i = 0; i < Texts.Length; i++) {
			GoKitLite.instance.colorFrom(Texts[i].transform,1,new Color(0,0,0,0),i*0.2f,GoKitLiteEasing.Sinusoidal.EaseOut,false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(backButton.isReleased() || backButton.isReleasedOutside()){
			ML.goBack ();
		}
	}
}
