using UnityEngine;

/// <summary>
/// Placeholder display with no behaviour yet.
/// </summary>
public class TeslaHUD : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
