/*
 * Counts a TextMesh from initNumber toward finishInt in delayed coroutine steps. After each
 * change, when Globals reports Arabic, it reruns the Hindu-digit fix. Start begins counting only
 * if autoStart is set; otherwise a caller sets the numbers and calls _Start. When the two numbers
 * start equal or an upward count ends, makdeDone marks this counter done and starts the chained na
 * counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class numberAnimation : MonoBehaviour {

	public float initNumber;
	public int finishInt;
	public bool autoStart;
	public float delayTime = 0.001f;
	public numberAnimation na;
	bool done;
	// Use this for initialization
	void Start () {
		// Shows 0 before any step has run.
		GetComponent<TextMesh>().text = "0"+ "";
		if( Globals.instance.arabic)
			GetComponent<SetArabic3dTextHindu>()._Start();
		done = false;
		if(autoStart){
			if(initNumber == finishInt){
				setText(finishInt + "");
				makdeDone();
			}
			else if(initNumber< finishInt){
				StartCoroutine("incrementNumber");
			}
			else {
				StartCoroutine("decrementNumber");
			}
		}
	
	}

	public void setFinishNumber(int num){
		finishInt = num;
	}

	public void setInitialNumber(int num){
		initNumber = num;
	}

	public void _Start(){
		if(initNumber == finishInt){
			makdeDone();
		}
		 else if (initNumber < finishInt){
			StartCoroutine("incrementNumber");
		}
		else {
			StartCoroutine("decrementNumber");
		}
	}

	public bool isFinished() {
		return done;
	}

	/// <summary>
	/// Each step waits delayTime, updates the text, then starts a fresh coroutine for the next
	/// step.
	/// </summary>
	IEnumerator incrementNumber() {
		yield return new WaitForSeconds(delayTime);
		
		// Steps by 5% of finishInt, and the last step stops on it: counting from 5 to 200 goes up in
		// steps of 10, shows 195 and then ends on 200.
		float calculateIncrement = finishInt*0.05f;
		initNumber = Mathf.Min(initNumber + calculateIncrement, finishInt);
		GetComponent<TextMesh>().text = ((int)initNumber) + "";
		if( Globals.instance.arabic)
			GetComponent<SetArabic3dTextHindu>()._Start();
		
		if(initNumber < finishInt){
			StartCoroutine("incrementNumber");
		}
		else {
			makdeDone();
		}
	}
	
	IEnumerator decrementNumber() {
		yield return new WaitForSeconds(delayTime);
		
		// Steps down by exactly one; for example, 10 to 7 takes three steps. Reaching finishInt
		// here does not call makdeDone, so isFinished stays false and na is not started.
		initNumber--;
		GetComponent<TextMesh>().text = initNumber + "";
		if( Globals.instance.arabic)
			GetComponent<SetArabic3dTextHindu>()._Start();

		if(initNumber > finishInt){
			StartCoroutine("decrementNumber");
		}
	}

	/// <summary>
	/// Chains another counter to start, with its own numbers, when this one is done.
	/// </summary>
	public void onceDonePlay(numberAnimation naa) {
		na = naa;
	}

	public void setText(string st){
		GetComponent<TextMesh>().text = st;
		if( Globals.instance.arabic)
			GetComponent<SetArabic3dTextHindu>()._Start();
	}

	void makdeDone() {
		done = true;
		
		Debug.Log("Done");
		if(na!=null)
			na._Start();
	}
}
