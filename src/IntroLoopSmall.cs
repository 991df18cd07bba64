/*
 * Plays the intro: `_Start` slides the middle object down, then the logo, and starts the text
 * animation one second after both tweens finish. Unity calls `Start`, not `_Start`, so other code
 * must call `_Start`. Each frame, `Update` checks whether the text has finished writing. When it
 * has, a coroutine waits five seconds, plays a black fade, then loads the "SB_00" scene
 * asynchronously. The skip button calls `_Start` and `forwardAnimation` on the text only on its
 * first release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class introLoopSmall:menuManager {

	public GameObject logo;
	public GameObject topRight;
	public GameObject bottomLeft;
	public GameObject middle;
	public textAnimation3D text;
	public TouchButton skip;
	/// <summary>
	/// Stays at 0 until the first skip, so later releases of the skip button do nothing.
	/// </summary>
	private int skipCounter;
	public GoTweenFlow tutorialFlow;

	private bool storyLoadStarted;

	public void _Start()
	{
		// The `true` flag makes the position relative, so the middle object moves 841 units down
		// from wherever it starts.
		GoTween middleTween = new GoTween(middle.transform,1.0f, new GoTweenConfig().localPosition(new Vector3(0f, -841f, 0f), true).setEaseType(GoEaseType.SineOut), null);
		GoTween logoTween = new GoTween(logo.transform, 0.85f, new GoTweenConfig().localPosition(new Vector3(0f, -142.3f, 0f), true).setEaseType(GoEaseType.SineOut), null);

		tutorialFlow = new GoTweenFlow();

		tutorialFlow.insert(0f,middleTween);
		// The logo starts at 1.7s, 0.7s after the middle tween's one-second run ends, so the two
		// moves never overlap.
		tutorialFlow.insert(1.7f,logoTween);
		tutorialFlow.play();

		tutorialFlow.setOnCompleteHandler( c =>
		                                  {
			text._playWithWaitTime(1f);
		});
	}

	private IEnumerator LoadStoryBoard()
	{
		yield return new WaitForSeconds(5.0f);

		GoTweenFlow blackFadeIn = new GoTweenFlow();
		
		blackFadeIn.autoRemoveOnComplete = true;
		// The fade starts 0.1s into the flow, and the scene load waits for the whole flow to
		// complete.
		blackFadeIn.insert(0.1f, ML.BlackFadeIn);
		blackFadeIn.play();
		
		blackFadeIn.setOnCompleteHandler( c =>
		                                 {
			Application.LoadLevelAsync("SB_00");
		});
	}

	void Update()
	{
		// The storyLoadStarted flag makes the story load start only once, even though isWritingFinished stays
		// true on later frames.
		if(!storyLoadStarted)
		{
			if(text.isWritingFinished())
			{
				Debug.Log("finished!");
				storyLoadStarted = true;
				StartCoroutine("LoadStoryBoard");
			}
		}

		if(skip.isReleased() && skipCounter == 0)
		{
			text._Start();
			text.forwardAnimation();
			skipCounter++;
		}
	}
}
