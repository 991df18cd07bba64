using UnityEngine;

public class spinning : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Go.to( transform, 5f,new GoTweenConfig().localRotation( new Vector3(0f,0f,360f),true ).setIterations(-1,GoLoopType.PingPong ).setEaseType(GoEaseType.SineInOut) );
	}
	
}
