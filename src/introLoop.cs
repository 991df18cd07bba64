/*
 * Plays the intro screen. _Start hides skip and plays a tween flow: the top area slides into
 * place, then the middle squashes and springs back. When the flow completes, English plays the
 * animated text. Arabic instead shows static text and reveals skip at once. For English, Update
 * reveals skip when the writing finishes. Pressing skip fades to black and then loads scene SB_00
 * asynchronously.
 */
using UnityEngine;

public class introLoop : menuManager {

	public GameObject toparea,middle,whitefade;
	public textAnimation3D text;
	public TextMesh ArabicText;
	public TouchButton skip,SkipAr;
	public TouchButton finishText;
	int skipCounter=0;
	public GoTweenFlow tutorialFlow,loadTutorialFlow;
	bool skipShown=false;
	// Use this for initialization
	public void _Start () {
		skip.gameObject.SetActive(false);
		var topAreaTween = new GoTween( toparea.transform, 1, new GoTweenConfig().
		                           		localPosition( new Vector3( 0,0,toparea.transform.position.z )).
		                           		setEaseType( GoEaseType.ExpoInOut ));
		GoTween squashTween = new GoTween( middle.transform, 0.18f, new GoTweenConfig().
		                               scale(new Vector3(1,0.05f,1)).
		                               setEaseType(GoEaseType.SineIn) );
		GoTween springBackTween = new GoTween( middle.transform, 0.15f, new GoTweenConfig().
		                             scale(new Vector3(1,1,1)).
		                             setEaseType(GoEaseType.SineOut) );
		tutorialFlow = new GoTweenFlow();
		
		// The slide runs from 0 to 1 s, the squash from 1 to 1.18 s, and the spring-back starts at
		// 1.18 s as the squash ends, finishing at 1.33 s.
		tutorialFlow 
			.insert( 0, topAreaTween )
				.insert( 1, squashTween )
				.insert(1.18f,springBackTween);

		tutorialFlow.play();

		tutorialFlow.setOnCompleteHandler(c => {
			if(isEnglish()){
				text._playWithWaitTime(1);
				ArabicText.gameObject.SetActive(false);
			}else{
				text.gameObject.SetActive(false);
				ArabicText.gameObject.SetActive(true);
				makeSkipVisible();
			}
			
		});

	}

	void makeSkipVisible(){
		if(isEnglish())
		{
			// Fades skip in from transparent yellow over 1 s. The completion handler then starts a
			// ping-pong toward half-alpha yellow in 0.3 s steps with a loop count of -1.
			GoKitLite.instance.colorFrom (skip.transform, 1, new Color(1,1,0,0),1,GoKitLiteEasing.Sinusoidal.EaseInOut,false).
				setCompletionHandler (c => {
					GoKitLite.instance.colorTo (skip.transform, 0.3f, new Color (1, 1, 0, 0.5f),
                                       0, GoKitLiteEasing.Sinusoidal.EaseInOut,false).setLoopType(GoKitLite.LoopType.PingPong, -1);
				});
			skip.gameObject.SetActive(true);
			SkipAr.gameObject.SetActive(false);
		}else{
			GoKitLite.instance.colorFrom (SkipAr.transform, 1, new Color(1,1,0,0),1,GoKitLiteEasing.Sinusoidal.EaseInOut,false).
				setCompletionHandler (c => {
					GoKitLite.instance.colorTo (SkipAr.transform, 0.3f, new Color (1, 1, 0, 0.5f),
					                                     0, GoKitLiteEasing.Sinusoidal.EaseInOut,false).setLoopType(GoKitLite.LoopType.PingPong, -1);
				});
			skip.gameObject.SetActive(false);
			SkipAr.gameObject.SetActive(true);
		}
	}

	void LoadStoryBoard(){
		GoTweenFlow loadSB_1 = new GoTweenFlow ();
		loadSB_1.autoRemoveOnComplete = true;		
		// The scene load waits in the completion handler until the black fade-in has finished.
		loadSB_1.insert(0.1f, ML.BlackFadeIn);
		loadSB_1.play();
		
		loadSB_1.setOnCompleteHandler (c => {
			
			Application.LoadLevelAsync ("SB_00");
		});
	}
	
	// Update is called once per frame
	void Update () {
		// A tap on finishText fast-forwards the writing. skipShown makes the reveal happen once
		// only.
		if (finishText.isReleased () && !text.isWritingFinished ()) {
			text.forwardAnimation ();
		}
		if (!skipShown) {
			if(text.isWritingFinished()){
				Debug.Log("finished!");
				skipShown=true;
				makeSkipVisible();
			}
		}
		// Both skip buttons are disabled before the load is started.
		if (skip.isReleased ()|| SkipAr.isReleased ()) {
			skip.enabled=false;
			SkipAr.enabled=false;
			LoadStoryBoard();
		}
	}
}
