using UnityEngine;

public class SetArabic3dText : MonoBehaviour {

	public string text;
	// Use this for initialization
	void Start () {
		// A static call picks the digit style before each Fix, here Western digits.
		UnityArabicSupport.ArabicFixer.UseDefaultNumbers();
		gameObject.GetComponent<TextMesh>().text = UnityArabicSupport.ArabicFixer.Fix(text);
	}
	
	public void updateText(){
		UnityArabicSupport.ArabicFixer.UseDefaultNumbers();
		gameObject.GetComponent<TextMesh>().text = UnityArabicSupport.ArabicFixer.Fix(text);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
