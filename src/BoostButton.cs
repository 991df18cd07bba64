/*
 * On-screen boost button backed by a GUITexture. A first touch that begins on the texture sets
 * pressed, and pressed stays true until that first touch ends anywhere on screen.
 */
using UnityEngine;

public class BoostButton : MonoBehaviour {
	private GUITexture gui;
	private bool pressed=false;

	public void Start () {
		gui = GetComponent(typeof(GUITexture)) as GUITexture;
	}
	public void Disable(){
		gameObject.active = false;
	}
	public void Update () {
		if(Input.touchCount>0){
			Touch t = Input.touches[0];
			if(t.phase == TouchPhase.Began){
				if(gui.HitTest(t.position)){
				pressed = true;
				}
			}
			if(t.phase == TouchPhase.Ended){
				if(pressed){
				pressed=false;
				}
			}
		}
	}
	public bool isPressed(){
		return pressed;
	}
}
