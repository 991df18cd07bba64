/*
 * Plays a storyboard sequence: the camera rig this component sits on flies through CameraPath
 * waypoints over a textured image plane while the speech-bubble object for the current slide is
 * shown, then the next, replay and skip buttons fade in. Start picks English or Arabic assets from
 * the "language" preference, builds the black-screen and button fade tweens, and builds the camera
 * chains for the selected region; the opening fade from black starts the first chain. Update polls
 * the TouchButtons: next swaps slides through a fade to black, replay restarts a chain, and skip
 * or passing the last slide fades to black and leaves the scene. Each chain's start handler
 * disables the buttons and its complete handler re-enables them.
 */
using System;
using UnityEngine;

public class StoryboardLoop : MonoBehaviour
{
	/// <summary>
	/// Selects which camera chains Start builds; intro gets several per-slide chains, every other
	/// value gets one chain in moveCam[0].
	/// </summary>
	public enum regions
	{
		intro,
		region1,
		region2,
		region3,
		region4,
		region5,
		level6Tutorial
	}

	/// <summary>
	/// Set in the inspector; Start compares it against each region in turn, so a value with no
	/// branch leaves moveCam unset.
	/// </summary>
	public StoryboardLoop.regions StoryBoardRegion = StoryboardLoop.regions.region1;

	/// <summary>
	/// Camera paths used when "language" is 0; slides[index].CamPath[number] gives the position and
	/// rotation of one waypoint.
	/// </summary>
	public CameraPath[] slides;

	/// <summary>
	/// Arabic counterpart of slides, indexed the same way by getNextTween.
	/// </summary>
	public CameraPath[] slidesAr;

	public GameObject black_img;

	/// <summary>
	/// Tweens black_img's material alpha to 0 over one second, revealing the slide; BlackFadeIn
	/// does the reverse.
	/// </summary>
	private GoTween BlackFadeOut;

	private GoTween BlackFadeIn;

	private GoTween NextTIn;

	private GoTween NextTOut;

	private GoTween PrevTIn;

	private GoTween PrevTOut;

	private GoTween SkipIn;

	private GoTween SkipOut;

	/// <summary>
	/// Holds the most recent fade flow; Start's flow plays the first camera chain when it
	/// completes.
	/// </summary>
	private GoTweenFlow fadeFlow;

	/// <summary>
	/// One texture per slide; its length decides when pressing next leaves the storyboard instead
	/// of changing slides.
	/// </summary>
	public Texture[] storyboards;

	/// <summary>
	/// One bubble object per slide, indexed by currentSlide, so it needs at least as many entries
	/// as storyboards.
	/// </summary>
	public GameObject[] BubblesEnglish;

	public GameObject[] BubblesArabic;

	/// <summary>
	/// Camera animation chains, played and restarted by index currentSlide.
	/// </summary>
	private GoTweenChain[] moveCam;

	public GameObject imagePlane;

	public GameObject nextButton;

	public GameObject replayButton;

	public GameObject skipButton;

	public GameObject nextButtonAr;

	public GameObject replayButtonAr;

	public GameObject skipButtonAr;

	public GameObject finish;

	/// <summary>
	/// Index into storyboards and the bubble arrays; Start reads the inspector value to pick the
	/// first bubble and texture, then resets it to 0.
	/// </summary>
	public int currentSlide;

	public GameObject tobecontinuedEn;

	public GameObject tobecontinuedAr;

	/// <summary>
	/// When set, the preferences "storyR4" and "regionC4" are zeroed and reaching the end shows the
	/// to-be-continued screen instead of loading scene 1.
	/// </summary>
	public bool isLastSlide;

	private void Start()
	{
		// Creates a 320 by 50 ad banner at the bottom centre of the screen.
		InMobiAndroid.createBanner(InMobiAdPosition.BOTTOM_CENTER, "YOUR_INMOBI_APP_ID", 0L, 320, 50, 25);
		if (this.isLastSlide)
		{
			PlayerPrefs.SetInt("storyR4", 0);
			PlayerPrefs.SetInt("regionC4", 0);
		}
		// Language 0 shows English bubbles and buttons; any other value is treated as Arabic.
		if (PlayerPrefs.GetInt("language") == 0)
		{
			this.imagePlane.transform.localScale = new Vector3(1f, 1f, 1f);
			for (int i = 0; i < this.BubblesEnglish.Length; i++)
			{
				if (this.currentSlide == i)
				{
					this.BubblesEnglish[i].SetActive(true);
				}
				else
				{
					this.BubblesEnglish[i].SetActive(false);
				}
			}
			for (int j = 0; j < this.BubblesArabic.Length; j++)
			{
				this.BubblesArabic[j].SetActive(false);
			}
			this.nextButtonAr.SetActive(false);
			this.skipButtonAr.SetActive(false);
			this.replayButtonAr.SetActive(false);
		}
		else
		{
			// Arabic mode mirrors the image plane horizontally with a negative x scale.
			this.imagePlane.transform.localScale = new Vector3(-1f, 1f, 1f);
			for (int k = 0; k < this.BubblesEnglish.Length; k++)
			{
				this.BubblesEnglish[k].SetActive(false);
			}
			for (int l = 0; l < this.BubblesArabic.Length; l++)
			{
				if (this.currentSlide == l)
				{
					this.BubblesArabic[l].SetActive(true);
				}
				else
				{
					this.BubblesArabic[l].SetActive(false);
				}
			}
			this.nextButton.SetActive(false);
			this.skipButton.SetActive(false);
			this.replayButton.SetActive(false);
			// From here on nextButton, skipButton and replayButton refer to the Arabic buttons, so
			// every later tween and TouchButton check works on whichever set is visible.
			this.nextButton = this.nextButtonAr;
			this.skipButton = this.skipButtonAr;
			this.replayButton = this.replayButtonAr;
		}
		// Buttons start fully transparent and only appear when a camera chain ends with its
		// fade-in tweens.
		this.imagePlane.renderer.material.mainTexture = this.storyboards[this.currentSlide];
		this.nextButton.transform.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
		this.replayButton.transform.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
		this.skipButton.transform.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
		// Frees assets no longer referenced, such as textures from the previous scene.
		Resources.UnloadUnusedAssets();
		// Colour tweens keep the material's current RGB and only change alpha, to 0 here and to 1
		// in BlackFadeIn.
		this.BlackFadeOut = new GoTween(this.black_img.transform, 1f, new GoTweenConfig().materialColor(new Color(this.black_img.transform.renderer.material.color.r, this.black_img.transform.renderer.material.color.g, this.black_img.transform.renderer.material.color.b, 0f), GoMaterialColorType.Color, false), null);
		this.BlackFadeIn = new GoTween(this.black_img.transform, 1f, new GoTweenConfig().materialColor(new Color(this.black_img.transform.renderer.material.color.r, this.black_img.transform.renderer.material.color.g, this.black_img.transform.renderer.material.color.b, 1f), GoMaterialColorType.Color, false), null);
		this.currentSlide = 0;
		// Button fades take half a second each; these are created after the Arabic swap so they
		// target the visible buttons.
		this.NextTIn = new GoTween(this.nextButton.transform, 0.5f, new GoTweenConfig().materialColor(new Color(this.nextButton.transform.renderer.material.color.r, this.nextButton.transform.renderer.material.color.g, this.nextButton.transform.renderer.material.color.b, 1f), GoMaterialColorType.Color, false), null);
		this.NextTOut = new GoTween(this.nextButton.transform, 0.5f, new GoTweenConfig().materialColor(new Color(this.nextButton.transform.renderer.material.color.r, this.nextButton.transform.renderer.material.color.g, this.nextButton.transform.renderer.material.color.b, 0f), GoMaterialColorType.Color, false), null);
		this.PrevTIn = new GoTween(this.replayButton.transform, 0.5f, new GoTweenConfig().materialColor(new Color(this.replayButton.transform.renderer.material.color.r, this.replayButton.transform.renderer.material.color.g, this.replayButton.transform.renderer.material.color.b, 1f), GoMaterialColorType.Color, false), null);
		this.PrevTOut = new GoTween(this.replayButton.transform, 0.5f, new GoTweenConfig().materialColor(new Color(this.replayButton.transform.renderer.material.color.r, this.replayButton.transform.renderer.material.color.g, this.replayButton.transform.renderer.material.color.b, 0f), GoMaterialColorType.Color, false), null);
		this.SkipIn = new GoTween(this.skipButton.transform, 0.5f, new GoTweenConfig().materialColor(new Color(this.skipButton.transform.renderer.material.color.r, this.skipButton.transform.renderer.material.color.g, this.skipButton.transform.renderer.material.color.b, 1f), GoMaterialColorType.Color, false), null);
		this.SkipOut = new GoTween(this.skipButton.transform, 0.5f, new GoTweenConfig().materialColor(new Color(this.skipButton.transform.renderer.material.color.r, this.skipButton.transform.renderer.material.color.g, this.skipButton.transform.renderer.material.color.b, 0f), GoMaterialColorType.Color, false), null);
		// Intro has one chain per slide: chain 0 walks waypoints 0 to 5 of slides[0], and chains 1
		// and 2 walk waypoints 0 to 4 of slides[1] and slides[2] with no leading delay.
		if (this.StoryBoardRegion == StoryboardLoop.regions.intro)
		{
			this.moveCam = new GoTweenChain[4];
			this.moveCam[0] = new GoTweenChain();
			// Chain steps run one after another: six three-second moves with a one-second delay
			// before each, then the three button fades, 6 + 18 + 1.5 = 25.5 seconds in all.
			this.moveCam[0].appendDelay(1f).append(this.getNextTween(0, 0, 0)).appendDelay(1f).append(this.getNextTween(1, 0, 0)).appendDelay(1f).append(this.getNextTween(2, 0, 0)).appendDelay(1f).append(this.getNextTween(3, 0, 0)).appendDelay(1f).append(this.getNextTween(4, 0, 0)).appendDelay(1f).append(this.getNextTween(5, 0, 0)).append(this.NextTIn).append(this.PrevTIn).append(this.SkipIn);
			// Re-enables touch input only once the buttons have fully faded in at the end of the
			// chain.
			this.moveCam[0].setOnCompleteHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = true;
				this.replayButton.GetComponent<TouchButton>().enabled = true;
				this.skipButton.GetComponent<TouchButton>().enabled = true;
			});
			// Disables touch input while the camera moves, including when the chain is restarted
			// by replay.
			this.moveCam[0].setOnStartHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = false;
				this.replayButton.GetComponent<TouchButton>().enabled = false;
				this.skipButton.GetComponent<TouchButton>().enabled = false;
			});
			this.moveCam[1] = new GoTweenChain();
			this.moveCam[1].append(this.getNextTween(0, 1, 0)).appendDelay(1f).append(this.getNextTween(1, 1, 0)).appendDelay(1f).append(this.getNextTween(2, 1, 0)).appendDelay(1f).append(this.getNextTween(3, 1, 0)).appendDelay(1f).append(this.getNextTween(4, 1, 0)).append(this.NextTIn).append(this.PrevTIn).append(this.SkipIn);
			this.moveCam[1].setOnCompleteHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = true;
				this.replayButton.GetComponent<TouchButton>().enabled = true;
				this.skipButton.GetComponent<TouchButton>().enabled = true;
			});
			this.moveCam[1].setOnStartHandler(delegate(AbstractGoTween e)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = false;
				this.replayButton.GetComponent<TouchButton>().enabled = false;
				this.skipButton.GetComponent<TouchButton>().enabled = false;
			});
			this.moveCam[2] = new GoTweenChain();
			this.moveCam[2].append(this.getNextTween(0, 2, 0)).appendDelay(1f).append(this.getNextTween(1, 2, 0)).appendDelay(1f).append(this.getNextTween(2, 2, 0)).appendDelay(1f).append(this.getNextTween(3, 2, 0)).appendDelay(1f).append(this.getNextTween(4, 2, 0)).append(this.NextTIn).append(this.PrevTIn).append(this.SkipIn);
			this.moveCam[2].setOnCompleteHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = true;
				this.replayButton.GetComponent<TouchButton>().enabled = true;
				this.skipButton.GetComponent<TouchButton>().enabled = true;
			});
			this.moveCam[2].setOnStartHandler(delegate(AbstractGoTween e)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = false;
				this.replayButton.GetComponent<TouchButton>().enabled = false;
				this.skipButton.GetComponent<TouchButton>().enabled = false;
			});
		}
		if (this.StoryBoardRegion == StoryboardLoop.regions.region1)
		{
			this.moveCam = new GoTweenChain[1];
			this.moveCam[0] = new GoTweenChain();
			// For region1: five moves and five one-second delays take 20 seconds, plus 1.5 seconds
			// of button fades.
			this.moveCam[0].appendDelay(1f).append(this.getNextTween(0, 0, 0)).appendDelay(1f).append(this.getNextTween(1, 0, 0)).appendDelay(1f).append(this.getNextTween(2, 0, 0)).appendDelay(1f).append(this.getNextTween(3, 0, 0)).appendDelay(1f).append(this.getNextTween(4, 0, 0)).append(this.NextTIn).append(this.PrevTIn).append(this.SkipIn);
			this.moveCam[0].setOnCompleteHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = true;
				this.replayButton.GetComponent<TouchButton>().enabled = true;
				this.skipButton.GetComponent<TouchButton>().enabled = true;
			});
			this.moveCam[0].setOnStartHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = false;
				this.replayButton.GetComponent<TouchButton>().enabled = false;
				this.skipButton.GetComponent<TouchButton>().enabled = false;
			});
		}
		if (this.StoryBoardRegion == StoryboardLoop.regions.region2)
		{
			this.moveCam = new GoTweenChain[1];
			this.moveCam[0] = new GoTweenChain();
			this.moveCam[0].appendDelay(1f).append(this.getNextTween(0, 0, 0)).appendDelay(1f).append(this.getNextTween(1, 0, 0)).appendDelay(1f).append(this.getNextTween(2, 0, 0)).appendDelay(1f).append(this.getNextTween(3, 0, 0)).appendDelay(1f).append(this.getNextTween(4, 0, 0)).append(this.NextTIn).append(this.PrevTIn).append(this.SkipIn);
			this.moveCam[0].setOnCompleteHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = true;
				this.replayButton.GetComponent<TouchButton>().enabled = true;
				this.skipButton.GetComponent<TouchButton>().enabled = true;
			});
			this.moveCam[0].setOnStartHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = false;
				this.replayButton.GetComponent<TouchButton>().enabled = false;
				this.skipButton.GetComponent<TouchButton>().enabled = false;
			});
		}
		if (this.StoryBoardRegion == StoryboardLoop.regions.region3)
		{
			this.moveCam = new GoTweenChain[1];
			this.moveCam[0] = new GoTweenChain();
			// Region3 and level6Tutorial walk seven waypoints of slides[0], region4 nine and
			// region5 eight; each move is preceded by a one-second delay.
			this.moveCam[0].appendDelay(1f).append(this.getNextTween(0, 0, 0)).appendDelay(1f).append(this.getNextTween(1, 0, 0)).appendDelay(1f).append(this.getNextTween(2, 0, 0)).appendDelay(1f).append(this.getNextTween(3, 0, 0)).appendDelay(1f).append(this.getNextTween(4, 0, 0)).appendDelay(1f).append(this.getNextTween(5, 0, 0)).appendDelay(1f).append(this.getNextTween(6, 0, 0)).append(this.NextTIn).append(this.PrevTIn).append(this.SkipIn);
			this.moveCam[0].setOnCompleteHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = true;
				this.replayButton.GetComponent<TouchButton>().enabled = true;
				this.skipButton.GetComponent<TouchButton>().enabled = true;
			});
			this.moveCam[0].setOnStartHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = false;
				this.replayButton.GetComponent<TouchButton>().enabled = false;
				this.skipButton.GetComponent<TouchButton>().enabled = false;
			});
		}
		if (this.StoryBoardRegion == StoryboardLoop.regions.level6Tutorial)
		{
			this.moveCam = new GoTweenChain[1];
			this.moveCam[0] = new GoTweenChain();
			this.moveCam[0].appendDelay(1f).append(this.getNextTween(0, 0, 0)).appendDelay(1f).append(this.getNextTween(1, 0, 0)).appendDelay(1f).append(this.getNextTween(2, 0, 0)).appendDelay(1f).append(this.getNextTween(3, 0, 0)).appendDelay(1f).append(this.getNextTween(4, 0, 0)).appendDelay(1f).append(this.getNextTween(5, 0, 0)).appendDelay(1f).append(this.getNextTween(6, 0, 0)).append(this.NextTIn).append(this.PrevTIn).append(this.SkipIn);
			this.moveCam[0].setOnCompleteHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = true;
				this.replayButton.GetComponent<TouchButton>().enabled = true;
				this.skipButton.GetComponent<TouchButton>().enabled = true;
			});
			this.moveCam[0].setOnStartHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = false;
				this.replayButton.GetComponent<TouchButton>().enabled = false;
				this.skipButton.GetComponent<TouchButton>().enabled = false;
			});
		}
		if (this.StoryBoardRegion == StoryboardLoop.regions.region4)
		{
			this.moveCam = new GoTweenChain[1];
			this.moveCam[0] = new GoTweenChain();
			this.moveCam[0].appendDelay(1f).append(this.getNextTween(0, 0, 0)).appendDelay(1f).append(this.getNextTween(1, 0, 0)).appendDelay(1f).append(this.getNextTween(2, 0, 0)).appendDelay(1f).append(this.getNextTween(3, 0, 0)).appendDelay(1f).append(this.getNextTween(4, 0, 0)).appendDelay(1f).append(this.getNextTween(5, 0, 0)).appendDelay(1f).append(this.getNextTween(6, 0, 0)).appendDelay(1f).append(this.getNextTween(7, 0, 0)).appendDelay(1f).append(this.getNextTween(8, 0, 0)).append(this.NextTIn).append(this.PrevTIn).append(this.SkipIn);
			this.moveCam[0].setOnCompleteHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = true;
				this.replayButton.GetComponent<TouchButton>().enabled = true;
				this.skipButton.GetComponent<TouchButton>().enabled = true;
			});
			this.moveCam[0].setOnStartHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = false;
				this.replayButton.GetComponent<TouchButton>().enabled = false;
				this.skipButton.GetComponent<TouchButton>().enabled = false;
			});
		}
		if (this.StoryBoardRegion == StoryboardLoop.regions.region5)
		{
			this.moveCam = new GoTweenChain[1];
			this.moveCam[0] = new GoTweenChain();
			this.moveCam[0].appendDelay(1f).append(this.getNextTween(0, 0, 0)).appendDelay(1f).append(this.getNextTween(1, 0, 0)).appendDelay(1f).append(this.getNextTween(2, 0, 0)).appendDelay(1f).append(this.getNextTween(3, 0, 0)).appendDelay(1f).append(this.getNextTween(4, 0, 0)).appendDelay(1f).append(this.getNextTween(5, 0, 0)).appendDelay(1f).append(this.getNextTween(6, 0, 0)).appendDelay(1f).append(this.getNextTween(7, 0, 0)).append(this.NextTIn).append(this.PrevTIn).append(this.SkipIn);
			this.moveCam[0].setOnCompleteHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = true;
				this.replayButton.GetComponent<TouchButton>().enabled = true;
				this.skipButton.GetComponent<TouchButton>().enabled = true;
			});
			this.moveCam[0].setOnStartHandler(delegate(AbstractGoTween c)
			{
				this.nextButton.GetComponent<TouchButton>().enabled = false;
				this.replayButton.GetComponent<TouchButton>().enabled = false;
				this.skipButton.GetComponent<TouchButton>().enabled = false;
			});
		}
		// The opening fade reveals the first slide and only then starts moveCam[0], so the camera
		// does not move behind the black screen.
		this.fadeFlow = new GoTweenFlow();
		this.fadeFlow.insert(0f, this.BlackFadeOut);
		this.fadeFlow.play();
		this.fadeFlow.setOnCompleteHandler(delegate(AbstractGoTween c)
		{
			this.moveCam[0].play();
		});
	}

	/// <summary>
	/// Builds a three-second ExpoInOut tween moving this transform to waypoint number of path
	/// index, reading slides or slidesAr by the current language.
	/// </summary>
	private GoTween getNextTween(int number, int index, int regionSlide = 0)
	{
		GoTween result;
		if (PlayerPrefs.GetInt("language") == 0)
		{
			// Uses localPosition and the waypoint's rotation as Euler angles, so the waypoints are
			// in this transform's parent space.
			result = new GoTween(base.transform, 3f, new GoTweenConfig().localPosition(this.slides[index].CamPath[number].position, false).localRotation(this.slides[index].CamPath[number].rotation.eulerAngles, false).setEaseType(GoEaseType.ExpoInOut), null);
		}
		else
		{
			result = new GoTween(base.transform, 3f, new GoTweenConfig().localPosition(this.slidesAr[index].CamPath[number].position, false).localRotation(this.slidesAr[index].CamPath[number].rotation.eulerAngles, false).setEaseType(GoEaseType.ExpoInOut), null);
		}
		return result;
	}

	private void Update()
	{
		// A press counts only when released over the button; releasing outside cancels it.
		if (this.nextButton.GetComponent<TouchButton>().isReleased() && !this.nextButton.GetComponent<TouchButton>().isReleasedOutside())
		{
			// Example: with three storyboards, presses move currentSlide 0 to 1 to 2, and the
			// third press reaches 3 and ends the storyboard.
			this.currentSlide++;
			if (this.currentSlide >= this.storyboards.Length)
			{
				this.fadeFlow = new GoTweenFlow();
				this.fadeFlow.autoRemoveOnComplete = true;
				this.fadeFlow.insert(0f, this.BlackFadeIn);
				this.fadeFlow.play();
				// Runs only after the screen is fully black, so the scene change or end screen is
				// never seen mid-slide.
				this.fadeFlow.setOnCompleteHandler(delegate(AbstractGoTween c)
				{
					// The "screen" preference tells the scene loaded next which menu to show:
					// regions after the intro, levels otherwise.
					if (this.StoryBoardRegion == StoryboardLoop.regions.intro)
					{
						PlayerPrefs.SetString("screen", "regions");
					}
					else
					{
						PlayerPrefs.SetString("screen", "levels");
					}
					// Non-final storyboards load scene index 1 and destroy this object; the last
					// one stays in the scene and shows the to-be-continued screen.
					if (!this.isLastSlide)
					{
						Application.LoadLevel(1);
						UnityEngine.Object.Destroy(base.gameObject);
					}
					else
					{
						PlayerPrefs.SetInt("storyR4", 0);
						PlayerPrefs.SetInt("regionC4", 0);
						this.displayToBeContinued();
					}
				});
			}
			else
			{
				this.changeStoryboardTeture(this.storyboards[this.currentSlide]);
			}
			// Buttons stay disabled until the next camera chain completes and its handler turns
			// them back on.
			this.disableButtons();
		}
		if (this.skipButton.GetComponent<TouchButton>().isReleased() && !this.skipButton.GetComponent<TouchButton>().isReleasedOutside())
		{
			if (this.StoryBoardRegion == StoryboardLoop.regions.intro)
			{
				PlayerPrefs.SetString("screen", "regions");
			}
			else
			{
				PlayerPrefs.SetString("screen", "levels");
			}
			// Changes the shared material, which affects every renderer using that material,
			// making the skip button fully opaque as feedback.
			this.skipButton.transform.renderer.sharedMaterial.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
			this.fadeFlow = new GoTweenFlow();
			this.fadeFlow.autoRemoveOnComplete = true;
			this.fadeFlow.insert(0f, this.BlackFadeIn);
			this.fadeFlow.play();
			this.fadeFlow.setOnCompleteHandler(delegate(AbstractGoTween c)
			{
				Application.LoadLevel(1);
				UnityEngine.Object.Destroy(base.gameObject);
			});
		}
		// Replay fades the buttons out and restarts the chain for currentSlide; the chain's start
		// handler keeps them disabled until it ends.
		if (this.replayButton.GetComponent<TouchButton>().isReleased() && !this.replayButton.GetComponent<TouchButton>().isReleasedOutside())
		{
			this.replayTheStoryBoard();
			this.disableButtons();
		}
		// finish may be unassigned in some scenes, hence the null check; it is only activated by
		// displayToBeContinued.
		if (this.finish != null && this.finish.GetComponent<TouchButton>().isReleased())
		{
			PlayerPrefs.SetString("screen", "regions");
			Application.LoadLevel(1);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Replaces the storyboard with the language-specific to-be-continued object and the finish
	/// button, hiding the image plane and both button sets.
	/// </summary>
	private void displayToBeContinued()
	{
		if (PlayerPrefs.GetInt("language") == 0)
		{
			this.tobecontinuedEn.SetActive(true);
			this.tobecontinuedAr.SetActive(false);
		}
		else
		{
			this.tobecontinuedEn.SetActive(false);
			this.tobecontinuedAr.SetActive(true);
		}
		// Hides only the first bubble of each language.
		this.BubblesEnglish[0].SetActive(false);
		this.BubblesArabic[0].SetActive(false);
		this.imagePlane.SetActive(false);
		this.nextButton.SetActive(false);
		this.replayButton.SetActive(false);
		this.skipButton.SetActive(false);
		this.nextButtonAr.SetActive(false);
		this.replayButtonAr.SetActive(false);
		this.skipButtonAr.SetActive(false);
		this.finish.SetActive(true);
	}

	/// <summary>
	/// Turns off the TouchButton components so presses are ignored; the GameObjects stay visible.
	/// </summary>
	private void disableButtons()
	{
		this.nextButton.GetComponent<TouchButton>().enabled = false;
		this.replayButton.GetComponent<TouchButton>().enabled = false;
		this.skipButton.GetComponent<TouchButton>().enabled = false;
	}

	private void enableButtons()
	{
		this.nextButton.GetComponent<TouchButton>().enabled = true;
		this.replayButton.GetComponent<TouchButton>().enabled = true;
		this.skipButton.GetComponent<TouchButton>().enabled = true;
	}

	/// <summary>
	/// Fades all three buttons out together, since every tween is inserted at time 0, while the
	/// camera chain restarts from its beginning.
	/// </summary>
	private void replayTheStoryBoard()
	{
		GoTweenFlow buttonFadeFlow = new GoTweenFlow();
		// A new flow each replay, so it is removed once complete, as the other flows are.
		buttonFadeFlow.autoRemoveOnComplete = true;
		buttonFadeFlow.insert(0f, this.NextTOut).insert(0f, this.PrevTOut).insert(0f, this.SkipOut);
		buttonFadeFlow.play();
		this.moveCam[this.currentSlide].restart(true);
	}

	/// <summary>
	/// Fades to black, swaps the slide while the screen is covered, then fades back in and starts
	/// the camera chain for the new slide.
	/// </summary>
	private void changeStoryboardTeture(Texture t)
	{
		// Built here but only played once the fade to black has completed.
		GoTweenFlow fadeOutFlow = new GoTweenFlow();
		fadeOutFlow.autoRemoveOnComplete = true;
		fadeOutFlow.insert(0f, this.BlackFadeOut);
		GoTweenFlow fadeInFlow = new GoTweenFlow();
		fadeInFlow.autoRemoveOnComplete = true;
		fadeInFlow.insert(0f, this.BlackFadeIn);
		fadeInFlow.play();
		// currentSlide is at least 1 here because it is only called after an increment, so
		// currentSlide - 1 is the slide being left.
		fadeInFlow.setOnCompleteHandler(delegate(AbstractGoTween c)
		{
			if (PlayerPrefs.GetInt("language") == 0)
			{
				this.BubblesEnglish[this.currentSlide - 1].SetActive(false);
				this.BubblesEnglish[this.currentSlide].SetActive(true);
			}
			else
			{
				this.BubblesArabic[this.currentSlide - 1].SetActive(false);
				this.BubblesArabic[this.currentSlide].SetActive(true);
			}
			this.imagePlane.renderer.material.mainTexture = t;
			// Resets button alpha to 0 so the buttons reappear only through the fade-in tweens at
			// the end of the next chain.
			this.nextButton.transform.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
			this.replayButton.transform.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
			this.skipButton.transform.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
			// The reveal and the camera chain start together, so the camera begins moving as the
			// black screen clears.
			fadeOutFlow.play();
			this.moveCam[this.currentSlide].play();
		});
	}
}
