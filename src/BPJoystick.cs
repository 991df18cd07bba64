using UnityEngine;

//require a GUI texture component be attached
[RequireComponent(typeof(GUITexture))]
public class BPJoystick : MonoBehaviour
{
	//position of stick
	public Vector2 position = Vector2.zero;
	/// <summary>
	/// Filled once, on the first Update of whichever joystick runs first, so joysticks created
	/// later are not in it.
	/// </summary>
	private static BPJoystick[] joysticks;					// A static collection of all joysticks
	private static bool enumeratedJoysticks = false;
	private static float tapTimeDelta = 0.3f;				// Time allowed between taps
	
	private int lastFingerId = -1;						// Finger last used for this joystick
	public float radius = 10;								// Radius of joystick movement
	private Vector2 tempPosVec;			// Temporary Sphere normalized vector
	private int tapCount;									// Current tap count
	private float tapTimeWindow = 0f;						// How much time there is left for a tap to occur
	
	private GUITexture gui;									// Joystick graphic
	private Rect defaultRect;								// Deafault position / size of the joystick graphic
	private Vector2 guiTouchOffset;							// Offset to apply to touch input
	private Vector2 guiCenter;								// Center of joystick
	void Start()
	{
		// Cache the GUITexture component
		gui = (GUITexture)GetComponent(typeof(GUITexture));	
		
		// Store the default rect for the gui, so we can snap back to it
		defaultRect = gui.pixelInset;
		// The transform position is read as a screen fraction and folded into the pixel rect; e.g.
		// x = 0.1 on a 1000 px wide screen adds 100 px.
		defaultRect.x += transform.position.x * Screen.width;
		defaultRect.y += transform.position.y * Screen.height;
		// Zeroed so that pixelInset alone places the graphic from here on.
		transform.position = Vector3.zero;

		// Half the graphic size, so corner plus offset is the centre and centre minus offset is
		// the corner.
		guiTouchOffset.x = defaultRect.width * 0.5f;
		guiTouchOffset.y = defaultRect.height * 0.5f;

		// Cache the center of the GUI, since it doesn't change
		guiCenter.x = defaultRect.x + guiTouchOffset.x;
		guiCenter.y = defaultRect.y + guiTouchOffset.y;
	}

	public Vector2 getGUICenter(){
		return guiCenter;
	}
	void Disable ()
	{
		gameObject.active = false;
	}

	void ResetJoystick()
	{
		// Release the finger control and set the joystick back to the default position
		gui.pixelInset = defaultRect;
		lastFingerId = -1;
		position = Vector2.zero;
		tempPosVec = Vector2.zero;
	}
	
	public bool IsFingerDown()
	{
		// -1 means no finger is latched.
		return (lastFingerId != -1);
	}
	
	public void LatchedFinger(int fingerId)
	{
		// If another joystick has latched this finger, then we must release it
		if (lastFingerId == fingerId)
			ResetJoystick();
	}
	
	void Update()
	{
		if (!enumeratedJoysticks)
		{
			// Collect all joysticks in the game, so we can relay finger latching messages
			joysticks = (BPJoystick[])FindObjectsOfType(typeof(BPJoystick));
			enumeratedJoysticks = true;
		}

		int count = Input.touchCount;

		// Adjust the tap time window while it still available
		if (tapTimeWindow > 0)
			tapTimeWindow -= Time.deltaTime;
		else
			tapCount = 0;

		// With no touches at all the stick always springs back to the centre.
		if ( count == 0 )
			ResetJoystick();
		else
		{
			for(int i = 0;i < count; i++)
			{
				Touch touch = Input.GetTouch(i);
				Vector2 pos = touch.position;
				
				// Should we latch the joystick to this finger?
				bool latch = false;
				//check if finger is on the joystick
				if (gui.HitTest(touch.position))
				{
						latch = true;
				}
				if (latch)
				{
					// A finger that is already latched does not count as a new tap, while a
					// different finger on the graphic takes over.
					if (lastFingerId == -1 || lastFingerId != touch.fingerId)
					{
						lastFingerId = touch.fingerId;

						// Accumulate taps if it is within the time window
						if (tapTimeWindow > 0)
							tapCount ++;
						else
						{
							tapCount = 1;
							// The first tap opens a 0.3 s window for counting further taps.
							tapTimeWindow = tapTimeDelta;
						}

						//if latched, relay to other joysticks
						// Tell other joysticks we've latched this finger
						foreach (BPJoystick j in joysticks)
						{
							// Each finger is owned by one joystick; others holding this finger
							// release it.
							if (j != this)
								j.LatchedFinger(touch.fingerId);

						}
					}
				}
				if (lastFingerId == touch.fingerId)
				{
					// Override the tap count with what the iPhone SDK reports if it is greater
					// This is a workaround, since the iPhone SDK does not currently track taps
					// for multiple touches
					if (touch.tapCount > tapCount)
						tapCount = touch.tapCount;
					// Offset of the finger from the centre, capped at radius. With radius 10, a
					// finger 30 px right gives (10, 0) and position (1, 0).
					tempPosVec =  pos-guiCenter;
					//limit joystick movement
					//leave the following or touchpad joysticks will go way off screen
					tempPosVec = Vector2.ClampMagnitude(tempPosVec, radius);
					
						//combine tempPosVec with guiCenter to see new finger position
					pos = tempPosVec+guiCenter;

						// Position the joystick graphic
						//This is local space, so uses -Screen.height as reference
						Rect r = gui.pixelInset;
						//subtract guiTouchOffset to align image of joystick
						r.x = pos.x-guiTouchOffset.x;
						r.y = pos.y - guiTouchOffset.y;
						gui.pixelInset = r;

						// Finally, check for the finger being released, and release it
						if (touch.phase == TouchPhase.Ended)
							ResetJoystick();
				}
			}
		}
		
		// Each axis is in -1..1, and the vector's length is at most 1.
		position.x = tempPosVec.x / radius;
		position.y = tempPosVec.y / radius;
	}
}
