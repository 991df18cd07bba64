/*
 * Maps one-finger drags to a volume between 0 and 1. When a touch begins, the code records the
 * knob's screen depth and its offset from the finger. Each move re-projects the finger, clamps the
 * knob to the track, recomputes soundVolume and refreshes the percentage label.
 * updateSliderPosition works the other way and places the knob from soundVolume.
 */
using UnityEngine;

/// <summary>
/// Slider knob dragged by a single touch; the knob moves within the horizontal bounds of
/// volumeTrack's renderer and sets the volume by where it stands on the track.
/// </summary>
[RequireComponent(typeof(MeshCollider))]
public class volumeControlIphone : MonoBehaviour
{

	public GameObject volumeTrack, displayText;

	private Vector3 screenPoint, offset;
	private float volumeTrackWidth, trackingOffset;
	private float soundVolume = 1;
	private int soundVolumePercentage = 100;

	private void Update()
	{
		if ( Input.touchCount == 1 )
		{
			Touch touch = Input.GetTouch(0);
			Ray ray = new Ray();
			RaycastHit hit = new RaycastHit();

			if ( touch.phase == TouchPhase.Began )
			{
				screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
				// The offset keeps the knob from jumping under the finger: it moves by the drag
				// distance, not to the touch point.
				offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, transform.position.y, screenPoint.z));
			}

			//MOVE KNOB
			if ( touch.phase == TouchPhase.Moved )
			{
				ray = Camera.main.ScreenPointToRay(touch.position);

				// A move counts only when the ray hits a collider on an object that has a parent;
				// otherwise the knob stays where it is.
				if (Physics.Raycast(ray, out hit) && hit.transform.parent != null)
				{
					Vector3 curScreenPoint = new Vector3(touch.position.x, transform.position.y, screenPoint.z);
					Vector3 curPos = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

					// A drag past either end of the track stops the knob on that end.
					curPos.x = Mathf.Clamp(curPos.x + trackingOffset, volumeTrack.renderer.bounds.min.x, volumeTrack.renderer.bounds.max.x) - trackingOffset;
					if ( curPos.x + trackingOffset <= volumeTrack.renderer.bounds.max.x )
					{
						if ( curPos.x + trackingOffset >= volumeTrack.renderer.bounds.min.x )
						{
							transform.position = curPos;
							// The left edge gives 0 and the right edge 1. For example, with the
							// track from -2 to 2 and the knob at 1, the volume is 0.75, shown as
							// 75%.
							soundVolume = (transform.position.x - volumeTrack.renderer.bounds.min.x) / volumeTrack.renderer.bounds.size.x;
							updateDisplayText();
						}
					}
				}
			}

			if ( touch.phase == TouchPhase.Ended )
			{
				Debug.Log("finish");
			}
		}
	}

	public int getPercentage()
	{
		// The cast truncates, so 0.999 shows as 99.
		return (int)(getSoundVolume() * 100);
	}

	public float getSoundVolume()
	{
		return soundVolume;
	}

	public void updateSliderPosition()
	{
		// Inverse of the drag mapping: 0.75 on a track from -2 to 2 puts the knob at x 1.
		float updatePosition = soundVolume * volumeTrack.renderer.bounds.size.x + volumeTrack.renderer.bounds.min.x;
		transform.position = new Vector3(updatePosition, transform.position.y, transform.position.z);

		updateDisplayText();
	}

	public void updateDisplayText()
	{
		if ( displayText != null )
			displayText.GetComponent<TextMesh>().text = getPercentage().ToString() + "%";
	}

	public void setSoundVolume(float newVol)
	{
		// Only stores the value; call updateSliderPosition afterwards to move the knob and refresh
		// the label.
		soundVolume = newVol;
	}

	public void setSoundVolumePercentage(int newVol)
	{
		soundVolumePercentage = newVol;
		// 50 gives 0.5; getPercentage works from soundVolume, not from the stored percentage.
		soundVolume = newVol / 100.0f;
	}

	private void Start()
	{
		float volumeTrackSize = volumeTrack.renderer.bounds.size.x;
	}
}
