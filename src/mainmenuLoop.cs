/*
 * Drives the game's main menu screen: Start shows the Arabic or English set of labels and
 * counters, and Update polls the touch buttons each frame and sends each release to a handler.
 * Most handlers open another screen through the shared ML object. Each one activates the screen,
 * gives it the ML link, calls its _Start, pushes it onto ML.undoPool and hides the screen beneath
 * it. Play on a first run instead tweens the menu away and opens the intro screen. The other
 * handlers open the offers screen, an InMobi action, or an external page, and log a Flurry event.
 */
using Prime31;
using UnityEngine;


/// <summary>
/// Menu controller whose touch buttons are read in Update; ML and the language check come from
/// menuManager.
/// </summary>
public class mainmenuLoop : menuManager {
	public TouchButton setttings ;
	public TouchButton upgrades;
	public TouchButton ranking;
	public TouchButton aptaFunds;
	public TouchButton achievement;
	public TouchButton twitter;
	public TouchButton facebook;
	public TouchButton play;
	
	
	
	/// <summary>
	/// Scene objects for the main menu; animateMainOut looks its targets up by name instead of
	/// using these.
	/// </summary>
	public GameObject main_upgrades_btn;
	public GameObject main_ranking_btn;
	public GameObject main_aptalogo;
	public GameObject main_aptafunds_btn;
	public GameObject main_Facebook;
	public GameObject main_twitter;
	public GameObject main_settings;
	
	/// <summary>
	/// Arabic and English copies of the same labels; Start turns on exactly one of each pair.
	/// </summary>
	public GameObject ArabicUpgrade;
	public GameObject ArabicRank;
	public GameObject ArabicApta;
	public GameObject ArabicStart;
	
	public GameObject EnglishUpgrade;
	public GameObject EnglishRan;
	public GameObject EnglishApta;
	public GameObject EnglishStart;
	
	public GameObject FacebookLoginEn;
	public GameObject FacebookLoginAr;
	public GoTweenFlow mainmenuFlow;
	/// <summary>
	/// Chooses the small-device layout in animateMainOut, which has different object names and
	/// moves by relative offsets.
	/// </summary>
	public bool isSmalldevice;

	/// <summary>
	/// Arabic counters shown in place of apta and medalions when the language is not English.
	/// </summary>
	public TextMesh aptaAr;
	public TextMesh medalAr;
	
	public void Start () {
	
		// Each language-specific object is set both ways, so whichever variant was left active in
		// the scene is switched off.
		if(!isEnglish()) {
			ArabicStart.SetActive(true);
			ArabicUpgrade.SetActive(true);
			ArabicApta.SetActive(true);
			ArabicRank.SetActive(true);
			FacebookLoginAr.SetActive(true);
			
			EnglishUpgrade.SetActive(false);
			EnglishRan.SetActive(false);
			EnglishApta.SetActive(false);
			EnglishStart.SetActive(false);
			FacebookLoginEn.SetActive(false);
		}
		else {
			ArabicStart.SetActive(false);
			ArabicUpgrade.SetActive(false);
			ArabicApta.SetActive(false);
			ArabicRank.SetActive(false);
			FacebookLoginAr.SetActive(false);
			
			EnglishUpgrade.SetActive(true);
			EnglishRan.SetActive(true);
			EnglishApta.SetActive(true);
			EnglishStart.SetActive(true);
			FacebookLoginEn.SetActive(true);
		}
		
		// The counters are filled before being shown: refreshAptaText for English,
		// refreshAptaTextAr for Arabic.
		if(isEnglish()) {
			refreshAptaText();
			this.apta.gameObject.SetActive(true);
			this.medalions.gameObject.SetActive(true);
			
			aptaAr.gameObject.SetActive(false);
			medalAr.gameObject.SetActive(false);
		}

		else  {
			refreshAptaTextAr();
			this.apta.gameObject.SetActive(false);
			this.medalions.gameObject.SetActive(false);
			
			aptaAr.gameObject.SetActive(true);
			medalAr.gameObject.SetActive(true);
		}
		InMobiAndroid.destroyBanner();
		ML.circleBG.updateBackgroundLogo ();
		
		// Fills the upgrade count badge from the inherited number fields.
		ML.displayAllCarsAvailableUpgrades(upgradesNumberBg, upgradesNumber, upgradesNumberAr);
	}
	
	void Update () {
		// Buttons are only polled while ML reports buttons as not activated; otherwise no input is
		// handled this frame.
		if(!ML.isbuttonsActivated()) {
			// The hardware Menu key opens settings and returns at once, so no touch button is
			// processed in that frame.
			if(Input.GetKeyDown(KeyCode.Menu))
			{
				settings_Screen();
				ML.buttonClick_Source.Play();
				return;
			}
			
			// A release counts whether the finger lifts on the button or outside it; every handler
			// also plays the shared click sound.
			if (setttings.isReleased() || setttings.isReleasedOutside()) {
				settings_Screen();
				ML.buttonClick_Source.Play();
			}
			if (upgrades.isReleased() || upgrades.isReleasedOutside()) {
				upgrades_Screen();
				ML.buttonClick_Source.Play();
			}
			if (ranking.isReleased() || ranking.isReleasedOutside()) {
				ranking_Screen();
				ML.buttonClick_Source.Play();
			}
			if (aptaFunds.isReleased() || aptaFunds.isReleasedOutside()) {
				aptaFunds_Screen();
				ML.buttonClick_Source.Play();

			}
			if (achievement.isReleased() || achievement.isReleasedOutside()) {
				achievments_Screen();
				ML.buttonClick_Source.Play();
			}
			if (twitter.isReleased() || twitter.isReleasedOutside()) {
				goTwitter();
				ML.buttonClick_Source.Play();
			}
			if (facebook.isReleased() || facebook.isReleasedOutside()) {
				goFacebook();
				ML.buttonClick_Source.Play();
			}
			if (play.isReleased() || play.isReleasedOutside()) {
				goPlay();
				ML.buttonClick_Source.Play();
			}
		}
	}
	
	/// <summary>
	/// The first run plays the exit animation that leads to the intro screen; later runs go
	/// straight to region selection.
	/// </summary>
	void goPlay() {
		if(isFirstRun()) {
			animateMainOut();
		}
		else {
			regions_Screen();
		}
	}
	
	void animateMainOut() {
		// Touch is disabled first so no button can fire while the menu is animating out.
		ML.deActivateTouch();
		GoTweenFlow mainMenuOutFlow = new GoTweenFlow(); // Create the tween
		// Large layout: tweens move objects to fixed local positions (the false argument means
		// absolute), sliding panels off screen.
		if(!isSmalldevice) {
			GameObject Top = GameObject.Find("top_area_mainMenu");
			GameObject Bottom = GameObject.Find("bottom_area_mainMenu");
			
			GameObject aptaFunds_btn = GameObject.Find("aptafunds_btn");
			GameObject ranking_btn = GameObject.Find("ranking_btn");
			GameObject upgrades_btn = GameObject.Find("upgrades_btn");
			GameObject main_aptalogo = GameObject.Find("aptaLogo_img");
			GameObject main_leftMeter = GameObject.Find("left-meter");
			
			// Top and bottom bars move to y = 300 and y = -300 over 0.7 s with an ExpoIn ease.
			GoTween TTween = new GoTween(Top.transform, 0.7f, new GoTweenConfig().localPosition(new Vector3(0.0f, 300.0f, -1.0f), false).setEaseType(GoEaseType.ExpoIn));
			GoTween BTween = new GoTween(Bottom.transform, 0.7f, new GoTweenConfig().localPosition(new Vector3(0.0f, -300.0f, -1.0f), false).setEaseType(GoEaseType.ExpoIn));
			GoTween aptafunds_Tween = new GoTween(aptaFunds_btn.transform, 0.9f, new 	GoTweenConfig().localPosition(new Vector3(435.0118f, -862.3527f, -2.0f), false).setEaseType(GoEaseType.ExpoIn));
			GoTween ranking_Tween = new GoTween(ranking_btn.transform, 0.8f, new 	GoTweenConfig().localPosition(new Vector3(-22.4567f, -862.3527f, -2.0f), false).setEaseType(GoEaseType.ExpoIn));
			GoTween upgrades_Tween = new GoTween(upgrades_btn.transform, 0.85f, new GoTweenConfig().localPosition(new Vector3(-458.2646f, -862.3527f, -2.0f), false).setEaseType(GoEaseType.ExpoIn));
			GoTween play_Tween = new GoTween(play.transform, 0.95f, new GoTweenConfig().localPosition(new Vector3(-4.868282f, -900.0f, -2.0f), false).setEaseType(GoEaseType.ExpoIn));
			GoTween mainLogo_Tween = new GoTween(main_aptalogo.transform, 1.7f, new 	GoTweenConfig().localPosition(new Vector3(2.4f, -4.0f, -2.0f), false).setEaseType(GoEaseType.ExpoInOut));
			GoTween leftMeter_Tween = new GoTween(main_leftMeter.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(-1155.0f, -8.1f, -1.0f), false).setEaseType(GoEaseType.ExpoIn));
			// Only y and z change; x is kept from the current local position.
			GoTween FacebookLoginEnTween = new GoTween(FacebookLoginEn.transform, 0.95f, new GoTweenConfig().localPosition(new Vector3(FacebookLoginEn.transform.localPosition.x, -900.0f, -2.0f), false).setEaseType(GoEaseType.ExpoIn));
			GoTween FacebookLoginArTween = new GoTween(FacebookLoginAr.transform, 0.95f, new GoTweenConfig().localPosition(new Vector3(FacebookLoginAr.transform.localPosition.x, -900.0f, -2.0f), false).setEaseType(GoEaseType.ExpoIn));
			
			mainMenuOutFlow.autoRemoveOnComplete = true;
			// Insert times are start offsets within the flow, for example bars at 0.1 s, buttons
			// from 0.3 s, logo at 0.5 s.
			mainMenuOutFlow.insert(0.1f, TTween)
				.insert(0.1f, BTween).insert(0.3f, aptafunds_Tween).insert(0.35f, ranking_Tween).insert(0.32f, upgrades_Tween).insert(0.37f, leftMeter_Tween)
					.insert(0.4f, play_Tween).insert(0.5f, mainLogo_Tween).insert(0.52f, FacebookLoginEnTween).insert(0.52f, FacebookLoginArTween) ;
		}
		else {
			// Small layout: corner panels and buttons are found under their own names, and tweens
			// use relative offsets (true).
			GameObject top_Left_F = GameObject.Find("topLeft_F");
			GameObject top_Right_T = GameObject.Find("topRight_T");
			
			GameObject bottom_Left_S = GameObject.Find("BottomLeft_S");
			GameObject bottom_Right_A = GameObject.Find("BottomRight_A");
			
			GameObject aptaFunds_btn = GameObject.Find("aptafunds_btn_m");
			GameObject ranking_btn = GameObject.Find("ranking_btn_m");
			GameObject upgrades_btn = GameObject.Find("upgrades_btn_m");
			GameObject main_aptalogo = GameObject.Find("aptaLogo_img");
			
			GameObject start_button;
			// Only the start image for the current language is found and animated.
			if(isEnglish()) {
				start_button = GameObject.Find("start_img_en");
			} 
			else {
				start_button = GameObject.Find("start_img_ar");
			}
			GameObject aptaUser = GameObject.Find("aptaUser");
			GameObject medalionUser = GameObject.Find("medalionUser");
			
			GameObject planMenu = GameObject.Find("PlanMenu");
			
			// Every relative tween here moves by +140 up, -140 down or -540 down from the object's
			// current position.
			GoTween planMenu_Tween = new GoTween(planMenu.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(0,140,0), true).setEaseType(GoEaseType.SineOut));
			
			GoTween aptaUser_Tween = new GoTween(aptaUser.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(0,140,0), true).setEaseType(GoEaseType.SineIn));
			GoTween medalionUser_Tween = new GoTween(medalionUser.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(0,140,0), true).setEaseType(GoEaseType.SineIn));
			
			GoTween TLTween = new GoTween(top_Left_F.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(0,140,0), true).setEaseType(GoEaseType.SineIn));
			GoTween TRTween = new GoTween(top_Right_T.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(0,140,0), true).setEaseType(GoEaseType.SineIn));
			
			GoTween BLTween = new GoTween(bottom_Left_S.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(0,-140,0), true).setEaseType(GoEaseType.SineIn));
			GoTween BRTween = new GoTween(bottom_Right_A.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(0,-140,0), true).setEaseType(GoEaseType.SineIn));
			
			GoTween aptafunds_Tween = new GoTween(aptaFunds_btn.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(0,-540.0f,0), true).setEaseType(GoEaseType.SineIn));
			GoTween ranking_Tween = new GoTween(ranking_btn.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(0,-540.0f,0), true).setEaseType(GoEaseType.SineIn));
			GoTween upgrades_Tween = new GoTween(upgrades_btn.transform, 0.8f, new GoTweenConfig().localPosition(new Vector3(0,-540.0f,0), true).setEaseType(GoEaseType.SineIn));
			
			// The logo uses a longer 1.7 s ExpoInOut tween, so it finishes last.
			GoTween mainLogo_Tween = new GoTween(main_aptalogo.transform, 1.7f, new GoTweenConfig().localPosition(new Vector3(0,-90.0f,0), true).setEaseType(GoEaseType.ExpoInOut));
			
			GoTween play_Tween = new GoTween(start_button.transform, 0.95f, new GoTweenConfig().localPosition(new Vector3(0,-540.0f,0), true).setEaseType(GoEaseType.ExpoIn));
			GoTween FacebookLoginEnTween = new GoTween(FacebookLoginEn.transform, 0.95f, new GoTweenConfig().localPosition(new Vector3(FacebookLoginEn.transform.position.x, -900.0f, -2.0f), false).setEaseType(GoEaseType.ExpoIn));
			GoTween FacebookLoginArTween = new GoTween(FacebookLoginAr.transform, 0.95f, new GoTweenConfig().localPosition(new Vector3(FacebookLoginAr.transform.position.x, -900.0f, -2.0f), false).setEaseType(GoEaseType.ExpoIn));
			
			mainMenuOutFlow.autoRemoveOnComplete = true;
			mainMenuOutFlow.insert(0.1f, TLTween).insert(0.3f, aptaUser_Tween).insert(0.3f, medalionUser_Tween).insert(0.53f, planMenu_Tween)
							.insert(0.1f, TRTween).insert(0.3f, BLTween).insert(0.35f, BRTween).insert(0.32f, aptafunds_Tween).insert(0.37f, ranking_Tween).insert(0.4f, upgrades_Tween).insert(0.5f, mainLogo_Tween).insert(0.4f, play_Tween).insert(0.52f, FacebookLoginEnTween).insert(0.52f, FacebookLoginArTween);
		}

		// When the flow completes, the intro screen replaces the main menu and receives the ML
		// link before its _Start runs.
		mainMenuOutFlow.play();
		mainMenuOutFlow.setOnCompleteHandler((c) => {
			ML.introScreen.SetActive(true);
			ML.mainMenuScreen.SetActive(false);
			ML.introScreen.GetComponent<introLoop>().setMenuLoopLink(ML);
			ML.introScreen.GetComponent<introLoop>()._Start();
		});
	}

	/// <summary>
	/// With no "firstRun" key, it writes 1 and returns true; with a stored value, it returns true
	/// only if that value is 0. So the first call on a fresh install returns true and later calls
	/// return false.
	/// </summary>
	bool isFirstRun() {
		if(PlayerPrefs.HasKey("firstRun")) {
			int firstCheck = PlayerPrefs.GetInt("firstRun");
			if(firstCheck == 0)
				return true;
			return false;
		}
		else {
			PlayerPrefs.SetInt("firstRun", 1);
			return true;
		}
	}
	
	/// <summary>
	/// Reports a first run when the player data file is absent from the application path.
	/// </summary>
	bool firstTimeRun() {
		if(!System.IO.File.Exists(ML.getApplicationPath()+"/playerGameData.wix")) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Plays ML's black fade-in inside a flow, then loads scene "SB_00" asynchronously; both device
	/// branches load the same scene.
	/// </summary>
	void playRegion1Animation() {
		GoTweenFlow blackFadeIn = new GoTweenFlow(); // Create the tween
		blackFadeIn.autoRemoveOnComplete = true;
		blackFadeIn.insert(0.1f, ML.BlackFadeIn);
		blackFadeIn.play();
		blackFadeIn.setOnCompleteHandler((c) => {
			if(!isSmalldevice) {
				Application.LoadLevelAsync("SB_00");
			}
			else {
				Application.LoadLevelAsync("SB_00");
			}
		});
	}
	
	/// <summary>
	/// Shows the English or Arabic upgrades screen and makes it the top of the undo stack.
	/// </summary>
	void upgrades_Screen() {
		
		if(isEnglish()) {
			ML.upgradesScreen.SetActive(true);
			ML.upgradesScreen.GetComponent<upgradeLoop>().setMenuLoopLink(ML);
			ML.upgradesScreen.GetComponent<upgradeLoop>()._Start();
			
			// The push must come before getSecondTopElement, so the element below the new top is
			// the screen being left, which is then hidden.
			ML.undoPool.push(ML.upgradesScreen);
			ML.undoPool.getSecondTopElement().SetActive(false);
		}
		else {
			ML.upgradesScreenAr.SetActive(true);
			ML.upgradesScreenAr.GetComponent<upgradeLoop>().setMenuLoopLink(ML);
			ML.upgradesScreenAr.GetComponent<upgradeLoop>()._Start();
			
			ML.undoPool.push(ML.upgradesScreenAr);
			ML.undoPool.getSecondTopElement().SetActive(false);
		}
	}

	/// <summary>
	/// Public, so other code can open settings; Update uses it for both the settings button and the
	/// Menu key.
	/// </summary>
	public void settings_Screen() {
		if(isEnglish()) {
			ML.settingsScreen.SetActive(true);
			ML.settingsScreen.GetComponent<settingsLoop>().setMenuLoopLink(ML);
			ML.settingsScreen.GetComponent<settingsLoop>()._Start();
			
			ML.undoPool.push(ML.settingsScreen);	
			ML.undoPool.getSecondTopElement().SetActive(false);
		}
		else {
			// In the Arabic branch _Start runs before the screen is activated; the English branch
			// activates first.
			ML.settingsScreenAr.GetComponent<settingsLoop>().setMenuLoopLink(ML);
			ML.settingsScreenAr.GetComponent<settingsLoop>()._Start();
			ML.settingsScreenAr.SetActive(true);
		
			ML.undoPool.push(ML.settingsScreenAr);	
			ML.undoPool.getSecondTopElement().SetActive(false);
		}
	}
	
	/// <summary>
	/// Writes the fund and medallion counts as text, then runs SetArabic3dTextHindu._Start on each
	/// label once its text is set.
	/// </summary>
	public void refreshAptaTextAr() {
		aptaAr.text = ML.AptaFunds.ToString();
		aptaAr.GetComponent<SetArabic3dTextHindu>()._Start();
		
		medalAr.text = ML.Medalions.ToString();
		medalAr.GetComponent<SetArabic3dTextHindu>()._Start();
	}
	
	void ranking_Screen() {
	
		// Opens the ranking view as an InMobi action with a fixed numeric id, then logs the Flurry
		// event.
		Debug.Log("Ranking Screen");
		InMobiAndroid.showAction(1365667017143220L);
		WSFlurryBinding.Instance.logEvent("LeaderBoard_page", false);
	}
	
	/// <summary>
	/// Region selection follows the same pattern: activate, link, _Start, push onto undoPool, hide
	/// the previous screen.
	/// </summary>
	void regions_Screen() {
		if(isEnglish()) {
			ML.regionScreen.SetActive(true);
			ML.regionScreen.GetComponent<regionsLoop>().setMenuLoopLink(ML);
			ML.regionScreen.GetComponent<regionsLoop>()._Start();
			
			ML.undoPool.push(ML.regionScreen);
			ML.undoPool.getSecondTopElement().SetActive(false); 
		}
		else {
			ML.regionScreenAr.SetActive(true);
			ML.regionScreenAr.GetComponent<regionsLoop>().setMenuLoopLink(ML);
			ML.regionScreenAr.GetComponent<regionsLoop>()._Start();
			
			ML.undoPool.push(ML.regionScreenAr);
			ML.undoPool.getSecondTopElement().SetActive(false); 
		}
	}
	
	/// <summary>
	/// Opens the offers screen through ML and logs an analytics event.
	/// </summary>
	void aptaFunds_Screen() {
		ML.showOffers();
		WSFlurryBinding.Instance.logEvent("AptaFunds_page", false);
	}
	
	/// <summary>
	/// Logs a debug message and an analytics event; it opens no screen.
	/// </summary>
	void achievments_Screen() {
		
		Debug.Log("calling In Mobi create banner");
		WSFlurryBinding.Instance.logEvent("Achievement_page", false);
	}
	
	/// <summary>
	/// Opens the team's Twitter page in the external browser, then logs the visit.
	/// </summary>
	void goTwitter() {
		
		Application.OpenURL("http://twitter.com/samplegamesteam");
		WSFlurryBinding.Instance.logEvent("Twitter_page", false);
	}
	
	/// <summary>
	/// Opens the team's Facebook page externally and logs the visit.
	/// </summary>
	void goFacebook() {
		
		Application.OpenURL("http://www.facebook.com/SampleGamesTeam");
		WSFlurryBinding.Instance.logEvent("facebook_page", false);
	}

	/// <summary>
	/// Unity calls this on both pause and resume; the play button's state is reset so a press held
	/// across a pause is not left pending.
	/// </summary>
	void OnApplicationPause() {
		play.resetButton();
	}
}
