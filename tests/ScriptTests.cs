/*
 * Loads single small scenes and checks each script from input given in two ways: commands through
 * Play.Run for taps, drags, swipes and keys, and direct writes to Input.Touches and
 * Input.mousePosition followed by Host.Frames where a touch must stay in one phase over several
 * frames. One fetches an instance of a component type, and assertions read component fields,
 * transforms, material texture offsets and the text lines from Host.Show. A test that sets static
 * FacebookAndroid flags puts them back in a finally block, since the other tests share those
 * statics.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scripts of the small scenes of Tables.Scripts.cs, each doing its job from typed input.</summary>
public class ScriptTests
{
	/// <summary>
	/// FindObjectOfType returns null if the scene holds no such component.
	/// </summary>
	static T One<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	/// <summary>A touch that the commands cannot hold still mid-way (they lift the finger at the end).</summary>
	static void Finger(Play p, TouchPhase phase, float x, float y)
	{
		// Clearing first leaves this the only touch in the frame; the mouse is put on the same
		// point for scripts that read the mouse, and a single frame runs so each phase is seen on
		// its own.
		Input.Touches.Clear();
		Input.Touches.Add(new UnityEngine.Touch { position = new Vector2(x, y), phase = phase, tapCount = 1 });
		Input.mousePosition = new Vector3(x, y, 0);
		p.Host.Frames(1);
	}

	[Fact]
	public void FacebookLogsInOnlyWithAnAccountAndLogsOut()
	{
		using (Play p = new Play("FacebookInGameManager"))
		{
			try
			{
				// Without an account the tap logs the failure; with canLogIn set, the same tap
				// logs in.
				Assert.Contains("Facebook login failed: No Facebook account", p.Run("tap signin_Button"));
				FacebookAndroid.canLogIn = true;
				string log = p.Run("tap signin_Button");
				// Exactly one success line, so the login is reported only once.
				Assert.Single(log.Split('\n'), l => l.Contains("Successfully logged in to Facebook"));
				Assert.Contains("reauthorizationSucceededEvent", log);
				// The sign-in button is gone after login, and the logout button after logout.
				Assert.Null(GameObject.Find("signin_Button"));
				p.Run("tap logout_Button");
				Assert.False(FacebookAndroid.isSessionValid());
				Assert.Null(GameObject.Find("logout_Button"));
			}
			finally { FacebookAndroid.canLogIn = FacebookAndroid.sessionValid = false; }
		}
	}

	[Fact]
	public void GameCenterFindsNoUserSignedIn()
	{
		// Host.Lines already holds the start-up log, so no command is needed.
		using (Play p = new Play("gametest"))
			Assert.Contains("Authentication failed", p.Host.Lines);
	}

	[Fact]
	public void JoysticksFollowTheFingerAndSpringBack()
	{
		using (Play p = new Play("joysticks"))
		{
			BPJoystick stick = One<BPJoystick>();
			Finger(p, TouchPhase.Began, 150, 150);
			// A 30 pixel move to the right reads as (1, 0), and the stick's texture inset moves to
			// 110.
			Finger(p, TouchPhase.Moved, 180, 150);
			Assert.Equal(new Vector2(1, 0), stick.position);
			Assert.Equal(110, stick.guiTexture.pixelInset.x);
			Finger(p, TouchPhase.Ended, 180, 150);
			Assert.Equal(Vector2.zero, stick.position);

			// The boost button counts as pressed only while the touch is down.
			Finger(p, TouchPhase.Began, 1130, 150);
			Assert.True(One<BoostButton>().isPressed());
			Finger(p, TouchPhase.Ended, 1130, 150);
			Assert.False(One<BoostButton>().isPressed());

			joystickPlane plane = One<joystickPlane>();
			// The plane is found on screen by its object, and a 100 pixel move to the right reads
			// (1, 0).
			Vector3 at = p.Host.ScreenPointOf(plane.gameObject);
			Finger(p, TouchPhase.Began, at.x, at.y);
			Finger(p, TouchPhase.Moved, at.x + 100, at.y);
			Assert.Equal(new Vector2(1, 0), plane.getPositions());
			Finger(p, TouchPhase.Ended, at.x + 100, at.y);
			Assert.Equal(Vector2.zero, plane.getPositions());
			// With a finger already down elsewhere (the mouse follows it), the stick's own finger sets its centre.
			at = p.Host.ScreenPointOf(plane.gameObject);
			// Finger 1 begins on the plane while finger 0 stays still elsewhere with the mouse
			// following it; then only finger 1 moves, and the plane still reads (1, 0).
			Input.Touches.Add(new UnityEngine.Touch { fingerId = 1, position = new Vector2(at.x, at.y), phase = TouchPhase.Began });
			Input.Touches[0] = new UnityEngine.Touch { position = new Vector2(100, 700), phase = TouchPhase.Stationary };
			Input.mousePosition = new Vector3(100, 700, 0);
			p.Host.Frames(1);
			Input.Touches[1] = new UnityEngine.Touch { fingerId = 1, position = new Vector2(at.x + 100, at.y), phase = TouchPhase.Moved };
			p.Host.Frames(1);
			Assert.Equal(new Vector2(1, 0), plane.getPositions());
			Finger(p, TouchPhase.Ended, at.x + 100, at.y);

			Assert.Contains(" 350 ", p.Run("swipe 640 400 740 400", "show"));
			// A swipe up turns the target about x up to the 45 degree lock, and a swipe down turns it back.
			Transform target = One<touchRotate>().targetItem.transform;
			p.Run("swipe 640 700 640 100");
			// A range is used, not an exact angle, because the result depends on how many frames
			// the swipe takes.
			Assert.InRange(target.eulerAngles.x, 45, 51);
			p.Run("swipe 640 100 640 400");
			Assert.InRange(target.eulerAngles.x, 15, 21);
		}
	}

	[Fact]
	public void TunnelCarDrivesDownAndShootsAndTheRampMovesAhead()
	{
		using (Play p = new Play("TunnelCar"))
		{
			TunnelCar car = One<TunnelCar>();
			// Space shoots and DownArrow drives down: the shake starts and the hands hold two
			// clips.
			p.Run("key Space", "key DownArrow");
			Assert.True(car.shake_decay > 0 && car.Hands.animation.GetClipCount() == 2);
			Quaternion body = car.body.transform.rotation;
			Assert.Equal(1, Quaternion.Dot(body, body), 3);	// the shake over, the body keeps a true (unit) rotation
			Assert.True(car.speedMultiplier < 1);
			Assert.True(car.transform.position.y < 0);
			// The ramp ends up at y -8000.
			Assert.Equal(-8000, GameObject.Find("ramp").transform.position.y);
		}
	}

	[Fact]
	public void VolumeKnobsFollowTheMouseAndTheFinger()
	{
		using (Play p = new Play("volumeControl"))
		{
			// A 20 pixel mouse drag and a 20 pixel touch swipe each set their knob to 75%, and the
			// iphone knob sits at x 0.25.
			p.Run("drag 640 240 660 240", "swipe 640 400 660 400");
			Assert.Contains("text knob/displayText: 75%", p.Host.Show());
			Assert.Equal(0.25f, GameObject.Find("iphone/knob").transform.position.x, 3);
			Assert.Contains("text iphone/knob/displayText: 75%", p.Host.Show());
			p.Run("drag 660 240 760 240", "swipe 660 400 760 400");	// past the track's right end
			Assert.Contains("text knob/displayText: 100%", p.Host.Show());
			Assert.Contains("text iphone/knob/displayText: 100%", p.Host.Show());
		}
	}

	[Fact]
	public void DragObjectFollowsTheMouseAndScreensnapSnapsToTheCorner()
	{
		using (Play p = new Play("dragObject"))
		{
			// At start the snap sits at (6, 4); with size 5.5, _Start recomputes it to (6.8, 4.5),
			// which is 2 in from the right edge at 8.8 and 1 down from the top at 5.5.
			Assert.Equal(new Vector3(6, 4, 0), One<screensnap>().transform.localPosition);
			One<screensnap>().OrthographicCamera.orthographicSize = 5.5f;	// half the screen 8.8 wide and 5.5 high
			One<screensnap>()._Start();
			Assert.Equal(6.8f, One<screensnap>().transform.localPosition.x, 3);
			Assert.Equal(4.5f, One<screensnap>().transform.localPosition.y, 3);
			// A drag from the screen centre to (720, 320) leaves the object at (1, 1, 10).
			p.Run("drag 640 400 720 320");
			Assert.Equal(new Vector3(1, 1, 10), One<dragObject>().transform.position);
		}
	}

	[Fact]
	public void EditorPieceDragsOnTheGridWhileTheCameraHoldsStill()
	{
		using (Play p = new Play("sliderDragScript"))
		{
			Transform piece = GameObject.Find("rightSnap").transform, cam = GameObject.Find("GUICamera").transform;
			// A 200 pixel drag moves the piece 20 in x, a 200 pixel swipe on it moves it 20 in y,
			// and neither moves the camera.
			p.Run("drag 640 400 840 400");
			Assert.Equal(new Vector3(20, 0, 0.5f), piece.position);
			p.Run("swipe 907 400 907 200");
			Assert.Equal(new Vector3(20, 20, 0.5f), piece.position);
			Assert.Equal(new Vector3(0, 0, -100), cam.position);
			// A 100 pixel swipe away from the piece pans the camera to about -66.7 in x.
			p.Run("swipe 100 700 200 700");
			Assert.Equal(-66.7f, cam.position.x, 1);
		}
	}

	[Fact]
	public void AnimationsChangeWhatTheyAnimateOverFrames()
	{
		using (Play p = new Play("animations"))
		{
			// These five materials must each have a different texture offset after half a second.
			string[] offsets = { "offsetAnim", "parallax", "sprite", "bullet", "explosion" };
			Material[] mats = offsets.Select(n => GameObject.Find(n).renderer.material).ToArray();
			Vector2[] before = mats.Select(m => m.mainTextureOffset).ToArray();
			Vector3 dna = GameObject.Find("dna").transform.position, bonus = GameObject.Find("tiltBonus").transform.position;
			One<textAnimation3D>()._stop(); One<textAnimation3D>()._play();	// again before its pending step: one typing goes on
			string log = p.Run("wait 0.5");
			for (int i = 0; i < offsets.Length; i++) Assert.NotEqual(before[i], mats[i].mainTextureOffset);
			// Half a second in, the typing has shown between 1 and 7 characters.
			Assert.InRange(One<textAnimationGUI>().guiText.text.Length, 1, 7);
			Assert.True(GameObject.Find("dna").transform.position.y > dna.y && GameObject.Find("tiltBonus").transform.position.y > bonus.y);
			// Half a second into the flash, alpha is between 0.5 and 0.515.
			Assert.InRange(GameObject.Find("flashing").renderer.material.color.a, 0.5f, 0.515f);
			foreach (string n in new[] { "spinning", "simpleRotation", "circles/CircleOne", "circles/CircleTwo" }) Assert.NotEqual(0, GameObject.Find(n).transform.eulerAngles.z);
			log += p.Run("wait 2.5");
			Assert.DoesNotContain("[exception]", log);
			Assert.Equal("hi there", One<textAnimationGUI>().guiText.text);
			Assert.Contains("text typing: HELLO", p.Host.Show());
			Assert.Equal("١٠٠", GameObject.Find("number").GetComponent<TextMesh>().text);
			numberAnimation number = One<numberAnimation>();
			number.setInitialNumber(5); number.setFinishNumber(200); number._Start();	// steps of 10 from 5: the last one stops on 200
			// A second number whose start and finish are both 7 must end at once showing that
			// single digit.
			GameObject same = new GameObject("same"); same.AddComponent<TextMesh>(); same.AddComponent<SetArabic3dTextHindu>();
			numberAnimation sameNumber = same.AddComponent<numberAnimation>();
			sameNumber.autoStart = true; sameNumber.initNumber = 7; sameNumber.finishInt = 7;
			p.Run("wait 1.5");
			Assert.Equal("٢٠٠", number.GetComponent<TextMesh>().text);
			Assert.Equal("٧", same.GetComponent<TextMesh>().text);
			Assert.True(sameNumber.isFinished());
			// Every pooled object is back inactive, and the pool holds three of them.
			Assert.DoesNotContain(GameObject.Find("ObjectPool").transform.Cast<Transform>(), t => t.gameObject.activeSelf);
			Assert.Equal(3, GameObject.Find("ObjectPool").transform.childCount);
			// Turned off and on again, the parallax scrolls at its own speed (10: 0.1 a second) from 0.1.
			GameObject.Find("parallax").GetComponent<OffsetParallaxScroll>().TurnOff();
			GameObject.Find("parallax").GetComponent<OffsetParallaxScroll>().TurnOn();
			p.Run("wait 0.5");
			// Restarted from 0.1 at 0.1 a second, half a second gives 0.1 + 0.05 = 0.15.
			Assert.Equal(0.15f, mats[1].mainTextureOffset.x, 3);
			GameObject tilt = GameObject.Find("tilt");
			tilt.animation.CrossFade("AAAInCar");	// as CarBody hides the tilt helper
			p.Run("wait 0.1");
			Assert.False(tilt.activeSelf);
			// Passes of the sheet with rests between them: a pass after a rest starts again on the first cell.
			SpriteAnimation sprite = GameObject.Find("sprite").GetComponent<SpriteAnimation>();
			// Sampled every 0.02 seconds for about two seconds, keeping an offset only when it
			// changes, so cells is the sequence of cells shown.
			sprite.restTime_auto = true; sprite.restTime = 0.5f; sprite.loopTimes = 10;
			List<Vector2> cells = new List<Vector2>();
			for (int i = 0; i < 100; i++) { p.Run("wait 0.02"); if (cells.Count == 0 || cells[cells.Count - 1] != mats[2].mainTextureOffset) cells.Add(mats[2].mainTextureOffset); }
			// The cell recorded right after (0.75, 0) must be (0, 0.5).
			Assert.Equal(new Vector2(0, 0.5f), cells[cells.IndexOf(new Vector2(0.75f, 0)) + 1]);
		}
	}

	[Fact]
	public void ArabicScriptsShowJoinedRightToLeftText()
	{
		using (Play p = new Play("arabic"))
		{
			string shown = p.Host.Show();
			// Each object's text is compared as it appears in the output of Host.Show.
			Assert.Contains("text hindu: ١٢ ﻯﻮﺘﺴﻤﻟﺍ", shown);
			Assert.Contains("text hindu1: ﺪﻤﺤﻣ ﻰﻠﻋ ﻝﺎﻤﺟ", shown);
			Assert.Contains("text western: 12 ﻯﻮﺘﺴﻤﻟﺍ", shown);
			Assert.Equal("ﺎﺒﺣﺮﻣ", GameObject.Find("gui").guiText.text);
			Assert.EndsWith("correctly as:\nﺎﺒﺣﺮﻣ", GameObject.Find("example").guiText.text);
		}
	}
}
