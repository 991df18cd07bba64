// Stands in for the CameraPath component of the storyboard scenes (scene data): the camera's stops,
// read by StoryboardLoop.getNextTween.
using UnityEngine;

public class CameraPath : MonoBehaviour
{
	public Transform[] CamPath;
}
