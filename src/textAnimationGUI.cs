/*
 * Takes the GUIText's text at Start, clears it, and retypes it one character every delay seconds,
 * stopping when the shown text matches the original.
 */
using UnityEngine;
using System.Collections;

public class textAnimationGUI : MonoBehaviour {

	
	public string textHolder;
	private int currentPosition;
	
	
	public float delay;
	
	void Start () {
		textHolder = guiText.text;
		guiText.text = string.Empty;
		_Start();
	}
	
	void _Start(){
		if(textHolder != guiText.text)
			StartCoroutine("writeText");
		else
			print("done");
		
	}
	
	IEnumerator writeText() {
		yield return new WaitForSeconds(delay);
		guiText.text +=(textHolder[currentPosition]);
		currentPosition++;
		_Start();
	}
}
