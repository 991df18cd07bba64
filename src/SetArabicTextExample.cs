/*
 * Shows the raw text and its ArabicFixer-reshaped form, with default digits, one under the other
 * in the GUIText for comparison.
 */
using UnityEngine;
using UnityArabicSupport ;

public class SetArabicTextExample : MonoBehaviour {

	public string text;

	void Start () {
		
		ArabicFixer.UseDefaultNumbers();
		
		guiText.text = "This sentence (wrong display):\n" + text + "\n\n" +
						"Will appear correctly as:\n" + ArabicFixer.Fix(text);
	}
	
	void Update () {
	
	}
}
