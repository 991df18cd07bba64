/*
 * Reshapes the TextMesh's current text for Arabic display with Hindu digits, either at Start when
 * autoInitialize is set or whenever _Start is called.
 */
using UnityEngine;

public class SetArabic3dTextHindu : MonoBehaviour {

	public string text;
	public bool autoInitialize;
	// Use this for initialization
	public void _Start () {
		text = GetComponent<TextMesh>().text;
		UnityArabicSupport.ArabicFixer.UseHinduNumbers();
		gameObject.GetComponent<TextMesh>().text = UnityArabicSupport.ArabicFixer.Fix(text);
	}
	void Start() {
		if(autoInitialize)
		{
			_Start();
		}
	}
	
}
