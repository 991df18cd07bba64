/*
 * Types textHolder into a TextMesh one upper-cased character at a time, then blinks an underscore
 * cursor while dash is set. _Start is the hub: each writeText step appends a character and calls
 * _Start again, which schedules the next step or, at the end, records textLength and starts
 * blinkDash. _stop halts the chain at the next _Start; _play, _playWithWaitTime and
 * forwardAnimation restart or complete it.
 */
using UnityEngine;
using System.Collections;

public class textAnimation3D : MonoBehaviour {

	private int currentPosition;

	public  string textHolder = "here...";
	private string textWrote;

	public bool dash = true;

	public TextMesh tm;
	public bool autoStart = true;
	public float delayBeforeStart;

	public float delay;
	public float dashSpeed = 0.5f;

	private bool WritingFinished;

	/// <summary>
	/// Length of the shown text with its cursor; blinkDash compares against it to tell whether the
	/// cursor is showing.
	/// </summary>
	int textLength;

	private bool forceStop;

	// Use this for initialization
	void Start () {
		tm = gameObject.GetComponent<TextMesh>();
		if(autoStart) StartCoroutine("waitBeforBegin");
	}
	
	public void _Start(){
		if(currentPosition < textHolder.Length) {
			if(!forceStop)
				StartCoroutine("writeText");
			else
				return;
		} else {
			WritingFinished = true;
			textLength = tm.text.Length;
			if(dash)
				StartCoroutine("blinkDash");
		}
	}
	
	IEnumerator blinkDash() {
		yield return new WaitForSeconds(dashSpeed);
		// At the recorded length the cursor is shown and gets removed; otherwise it is added back.
		// For example, "HI_" becomes "HI", then "HI_".
		if(textLength == tm.text.Length) {
			tm.text = tm.text.Substring(0, tm.text.Length - 1);
		} else {
			tm.text += '_';
		}
		
		// Reschedules itself every dashSpeed seconds until StopCoroutine("blinkDash") is called.
		StartCoroutine("blinkDash");
	}
	
	IEnumerator waitBeforBegin() {
		yield return new WaitForSeconds(delayBeforeStart);
		_Start();
	}
	
	IEnumerator writeText() {
		yield return new WaitForSeconds(delay);
		textWrote +=(textHolder[currentPosition].ToString().ToUpper());
		if(!dash)
			tm.text = textWrote;
		else 
			tm.text = textWrote + '_';
		
		currentPosition++;
				_Start();
	}

	public string getTextHolder() {
		return textHolder;
	}
	
	public bool isWritingFinished() {
		return WritingFinished;
	}

	// A start or typing step still pending is stopped first, so only one chain types.
	public void _playWithWaitTime(float sec) {
		StopCoroutine("waitBeforBegin");
		StopCoroutine("writeText");
		forceStop = false;
		delayBeforeStart = sec;
		StartCoroutine("waitBeforBegin");
	}

	/// <summary>
	/// Only blocks scheduling in _Start; a writeText step already waiting still appends its
	/// character.
	/// </summary>
	public void _stop() {
		forceStop = true;
	}

	public void _play() {
		StopCoroutine("waitBeforBegin");
		StopCoroutine("writeText");
		forceStop = false;
		_Start();
	}
	
	public void changeAnimatedText (string t){
		textHolder=t;
	}

	/// <summary>
	/// Clears the shown text and position so the next _Start types from the first character; _Start
	/// overwrites textLength when typing ends.
	/// </summary>
	public void rewindAnimationToBeginning(){
		currentPosition = 0;
		textWrote = string.Empty;
		tm.text = textWrote;
		WritingFinished = false;
		textLength = textHolder.Length;
	}

	/// <summary>
	/// Shows the whole text at once, then lets _Start take the finished branch. For example, "go"
	/// shows "GO " with textLength 3, and blinkDash first removes the space and then adds "_".
	/// </summary>
	public void forwardAnimation(){
		StopCoroutine("writeText");
		StopCoroutine("blinkDash");
		_stop();
		textWrote = string.Empty;
		textWrote = textHolder.ToString().ToUpper();
		tm.text = (textWrote + ' ');
		WritingFinished = true;
		textLength = tm.text.Length+1;
		currentPosition = textLength+1;
		_Start();
	}
}
