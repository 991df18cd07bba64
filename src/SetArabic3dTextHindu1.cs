using UnityEngine;

public class SetArabic3dTextHindu1 : MonoBehaviour {

	public string text;
	// Use this for initialization
	void Start () {
		// The text field is overwritten before shaping, so any Inspector value is ignored.
		text = "جمال على محمد";
		UnityArabicSupport.ArabicFixer.UseHinduNumbers();
		gameObject.GetComponent<TextMesh>().text = UnityArabicSupport.ArabicFixer.Fix(text);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
