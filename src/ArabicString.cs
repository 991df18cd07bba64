using UnityEngine;

/// <summary>
/// A string array filled in the Inspector. The class has no logic.
/// </summary>
public class ArabicString : MonoBehaviour {

	public string[] String;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
