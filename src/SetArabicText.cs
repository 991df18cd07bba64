/*
 * Shows the inspector text on this object's GUIText, reshaped by ArabicFixer at Start.
 */
using UnityEngine;
using UnityArabicSupport;

public class SetArabicText : MonoBehaviour {

	public string text;
	void Start () {
		guiText.text = ArabicFixer.Fix(text);
	}
	void Update () {
	}
}
