/*
 * Runs one level of the driving game from setup to the result screen. Start loads the level named
 * in PlayerPrefs and calls _Start, unless an EditorLoop-tagged object exists. _Start builds the
 * car, chopper, parallax, HUD, camera, weapons, enemies and collectibles, then shows a start
 * screen with time frozen. Update moves through phases chosen by flags: quitting, a pending reset,
 * the start and countdown phase (tiltHelpScreen), normal play, death with its game-over screen,
 * and the end-of-level zoom into the result screen. resetGame tears the run down and calls _Start
 * again, so everything _Start creates must be safe to rebuild. Most HUD objects are found once by
 * fixed names and cached in fields, so setHUD has to run before any other HUD method.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System;
using System.Linq;

public class GameLoop : gameManager
{
		/// <summary>
		/// Placement id passed to the ad load call at the start of each run and on the game-over
		/// screen.
		/// </summary>
		const long adLoadPlacementId = 0L;
		/// <summary>
		/// Placement id passed to the ad show call when the result screen is first built.
		/// </summary>
		const long adShowPlacementId = 0L;

		/// <summary>
		/// Analytics event names are built as this entry plus the level number, indexed by the rgn
		/// preference, so rgn must lie in 0 to 4 or the lookup throws IndexOutOfRangeException.
		/// </summary>
		string[] regionName = { "Jungle | mission", "Desert | mission", "Ice | mission", "Sky | mission", "Boss | mission" };
		Chopper chopper;
		bool weaponHUD_On;
		/// <summary>
		/// Region index set in _Start from the rgn preference or the EditorLoop. setChopper spawns
		/// a chopper when it is 3, setMaterialToCar picks the region's material list with it, and
		/// updateEnemyAI uses it to choose which enemy types to tick.
		/// </summary>
		int currentRegion;
		/// <summary>
		/// Turned on only for the level file rg01-l06.wix while the gameGuide03 preference is
		/// missing or 0; it enables the swipe-up then swipe-down guide near the first
		/// ObstacleEnemy.
		/// </summary>
		bool mushroomTutorial = false;
		int tutorialSteps = -1;
		/// <summary>
		/// Swipe guide progress. A swipe down only counts after a swipe up, and once both are set
		/// the result screen writes gameGuide03 = 1 so the guide is not offered again.
		/// </summary>
		bool swipeUp = false;
		bool swipeDown = false;
		/// <summary>
		/// Set once the car comes within 100 units on x of an active ObstacleEnemy. It unlocks the
		/// swipe-up step and stops further distance checks in Update.
		/// </summary>
		bool mushroomClose = false;
		float waitTimeBeforeNextText = 3.4f;
		public float levelZoomOutTime = 2.0f;//Seconds
		/// <summary>
		/// Time.time when Update first sees levelDone; 0 means not yet recorded. The result screen
		/// opens once the camera zoom reports done or 3 seconds have passed since this time.
		/// </summary>
		float levelDoneTime = 0.0f;
		/// <summary>
		/// Medal count from the previous frame. A rise above it starts the medal pulse tween in
		/// Update.
		/// </summary>
		int previousMedalLevel = 0;
		/// <summary>
		/// Starts true and _Start clears it. togglePause flips it, and FixedUpdate skips car
		/// physics while it is set.
		/// </summary>
		bool isGamePaused = true;
		bool isStartScreenEnabled = true;
		/// <summary>
		/// Set on the very first play (no gameGuide01 key) while the HUD help is shown. The
		/// countdown waits until the accelerate button is released.
		/// </summary>
		bool gameGuide01Help = false;

		/// <summary>
		/// Tutorial help objects for the current language. They are found on the first setHUD call
		/// only and reused after that, including across resets.
		/// </summary>
		GameObject[] hudhelp;
		/// <summary>
		/// Ten level dots for the selected weapon. updateHUDCurrentWeaponLevel lights the first n
		/// of them for level n.
		/// </summary>
		GameObject[] HUD_wd = new GameObject[10];
		/// <summary>
		/// Starts as four empty slots so that setHUD sees a null first entry and replaces the array
		/// with every SwipeHelp-tagged object. Each hint is told apart by the id on its SpecialID
		/// component.
		/// </summary>
		GameObject[] HUD_swipe = new GameObject[4];
		/// <summary>
		/// Alpha pulse flow for the weapon help or the accelerate button. resetGame destroys it,
		/// and releasing the accelerate button completes it.
		/// </summary>
		GoTweenFlow accT;

		public AudioClip mainmusic_Clip;
		public AudioSource mainmusic_Source;
		/// <summary>
		/// Holds the latest countdown or bonus-text flow so that resetGame can destroy it.
		/// </summary>
		GoTweenFlow BonusText_Flow;
		/// <summary>
		/// Looping swipe-arrow flow for the mushroom guide. swipeDownAnim and the swipe-down step
		/// both call destroy on it, so it must already exist when either runs.
		/// </summary>
		GoTweenFlow Mushroom_Flow;
		public bool tutorialLevel = false;
		bool tutorialBlock = false;
		float lastTimeTextDone = 0.0f;
		/// <summary>
		/// Set through setReseting(true) by the restart buttons, and the next Update runs
		/// resetGame. While it is set, _Start keeps the existing background, FixedUpdate skips car
		/// physics, and enableInGameGameOver does nothing.
		/// </summary>
		bool reseting = false;
		/// <summary>
		/// Cleared by _Start. When it is set, Update skips one frame and clears it.
		/// </summary>
		bool resetingFromHUD = false;
		GameObject gameCamera;
		GameObject HUD;
		TouchManager touchManager;
		CarBody carScript;
		CameraFollow cameraScript;
		bool isGameOver = false;
		/// <summary>
		/// Denominator of the adventure DNA bar in updateDNA. _Start zeroes it through
		/// resetLevelValues, then setMedalPoints sets it to the third medal threshold.
		/// </summary>
		int totalDNA = 0;
		/// <summary>
		/// Last bar percentage sent to the DNA bar in non-race modes, so setSlice is only called
		/// when the value changes.
		/// </summary>
		float previousDNA = 0;
		/// <summary>
		/// Copy of the level's enemy list made by loadEnemies and handed to all three weapon
		/// components. numberOfEnemies bounds every loop over it.
		/// </summary>
		GameObject[] EnemyArr;
		int numberOfEnemies;
				
		MissileBase MB;
		Turret TG;
		TeslaBolt FTB;
		TeslaBolt BTB;
		Transform HUD_hb;
		GameObject HUD_dna;
		GameObject HUD_belowTime;
		GameObject brokenGlass;
		GameObject miniGunAmo;
		GameObject miniMissileAmo;
		GameObject miniTeslaAmo;
		GameObject rightHUD;
		TextMesh amoText;

		GameObject medal1;
		GameObject medal2;
		GameObject medal3;
		GameObject medal1_off;
		GameObject medal2_off;
		GameObject medal3_off;
		
		GameObject mg_button;
		GameObject mg_button_Sel;
		GameObject mg_title;
		GameObject mg_smallText;
		GameObject mg_bigText;
		GameObject rl_title;
		GameObject rl_button;
		GameObject rl_button_Sel;
		GameObject rl_smallText;
		GameObject rl_bigText;
		GameObject tg_title;
		GameObject tg_button;
		GameObject tg_button_Sel;
		GameObject tg_smallText;
		GameObject tg_bigText;
		GameObject pause_button;
		GameObject replay_button;
		GameObject boost_button;
		GameObject accelerate_button;
		GameObject descelerate_button;
		GameObject rotateLeft_button;
		GameObject rotateRight_button;
		GameObject tiltOn_button;		
		GameObject tiltOff_button;
		//======== IN GAME MENU HUD =========
		GameObject close;
		GameObject quit;
		GameObject acheivement;
		GameObject reset;
		GameObject musicSlider;
		GameObject sfxSlider;
		GameObject statScreen;

		GameObject tutorialHelp_Next;
		/// <summary>
		/// Medal thresholds as x, y, z. In non-race modes they are DNA amounts in rising order for
		/// one, two and three medals. In race mode they are seconds, and x is the fastest time,
		/// worth three medals.
		/// </summary>
		Vector3 medalPoints;
		/// <summary>
		/// Race timer. It stays null until the countdown ends, or until _Start in the editor, which
		/// is why updateDNA and the result screen check it for null.
		/// </summary>
		TimerClass levelTime;
		bool levelDone=false;

		GameObject BonusText;
		GameObject timeText;
		TextMesh timeTextMesh;
		SetArabic3dTextHindu timeTextArabic;
		float levelZoomOutCounter;

		GoTween BlackFadeOut;
		GoTween BlackFadeIn;
		GoTweenFlow fadeFlow;
		public GameObject black_img=null;
		

		/// <summary>
		/// True from _Start until the countdown finishes. While it is set, Update runs only the
		/// start-screen, tutorial and countdown logic, and updateDNA shows a full race bar or an
		/// empty DNA bar.
		/// </summary>
		bool tiltHelpScreen = false;
		bool tutorialEnd = false;
		/// <summary>
		/// Set just before the scene is left, so Update returns at once and touches none of the
		/// objects being torn down.
		/// </summary>
		bool quitingGame = false;

		bool arabic = false;
		public string LevelPrefixNameArabic;

		GameObject TargetLock;
		SpriteAnimation TargetLock_Animation;

		/// <summary>
		/// Seconds added to the race timer for the latest kill, equal to a tenth of that enemy's
		/// kill score.
		/// </summary>
		float bonusTime = 0;

		TouchButton accelerate_touch;
		TouchButton decelerate_touch;
		TouchButton rotateLeft_touch;		
		TouchButton rotateRight_touch;

		/// <summary>
		/// Stores the three thresholds in order and uses the third as the DNA total for the
		/// adventure bar. For example, 20, 40, 60 gives medalPoints (20, 40, 60) and totalDNA 60.
		/// </summary>
		private void setMedalPoints (int Medal1, int Medal2, int Medal3)
		{
				medalPoints = new Vector3 (Medal1, Medal2, Medal3);
				totalDNA = Medal3;
		}

		/// <summary>
		/// Registers this component in Globals. Without an EditorLoop-tagged object it loads the
		/// level stored under the level preference, or rg01-l01.wix when that string is null or
		/// empty, and then runs _Start. When such an object is present, _Start is not called here.
		/// </summary>
		void Start ()
		{
				InMobiAndroid.destroyBanner ();
				Globals.instance.loop = GetComponent<GameLoop> ();


				if (!GameObject.FindGameObjectWithTag ("EditorLoop")) {
						if (PlayerPrefs.GetString ("level") != null && PlayerPrefs.GetString ("level") != string.Empty) {
								loadLevel (PlayerPrefs.GetString ("level"), false);
						} else {
								loadLevel ("rg01-l01.wix", false);
						}
						_Start ();
				}

				// Runs in both the game and the editor case, after any level load and setup above.
				hideBlackDots ();
				
		}

		/// <summary>
		/// Returns every enemy in EnemyArr to its starting state. The shared Enemy component is
		/// reactivated first, then the restart method of each specific enemy component the object
		/// carries; an object with several such components gets each one restarted. Null slots are
		/// skipped. loadEnemies calls this on every run outside the editor, so a reset brings
		/// killed enemies back.
		/// </summary>
		public void reactivateAllEnemies ()
		{

				for (int i=0; i<numberOfEnemies; i++) {
						if (EnemyArr [i] != null) {
								EnemyArr [i].GetComponent<Enemy> ().reactivateEnemy ();										
								CactusEnemy CActual = EnemyArr [i].GetComponent<CactusEnemy> ();
								if (CActual != null) {
										CActual._Start ()
										;

								}
								Cactus02Enemy CA1 = EnemyArr [i].GetComponent<Cactus02Enemy> ();
								if (CA1 != null) {
										CA1._Start ()
										;

								}
								DrillerEnemy DrAct = EnemyArr [i].GetComponent<DrillerEnemy> ();
								if (DrAct != null) {
										DrAct._Start ()
										;

								}
								DaboraEnemy DabAct = EnemyArr [i].GetComponent<DaboraEnemy> ();
								if (DabAct != null) {
										DabAct._Start ()
										;

								}
								ZombieBirdEnemy ZombieActual = EnemyArr [i].GetComponent<ZombieBirdEnemy> ();
								if (ZombieActual != null) {
										ZombieActual._Start ();
										ZombieActual.transform.position = EnemyArr [i].GetComponent<ZombieBirdEnemy> ().transform.position;
								}
								BladeEnemy BladeAct = EnemyArr [i].GetComponent<BladeEnemy> ();
								if (BladeAct != null) {
										BladeAct._Start ()
										;

								}
								DandelionEnemy DandAct = EnemyArr [i].GetComponent<DandelionEnemy> ();
								if (DandAct != null) {
										DandAct._Start ()
										;

								}
								// ObstacleEnemy is restarted through its public Start method
								// rather than an _Start method.
								ObstacleEnemy ObsAct = EnemyArr [i].GetComponent<ObstacleEnemy> ();
								if (ObsAct != null) {
										ObsAct.Start ();
								}

						}
				}
				
		}

		private void setReseting (bool b)
		{
				reseting = b;
		}

		/// <summary>
		/// Restarts the level in place. Teardown runs in this order: camera, bullets, enemy
		/// movement, shake, every cached tween flow, the pause menu if it is open, the race time
		/// text, music, weapons and the car. Then collapsing ground, snowballs, stalactites and
		/// bird flocks are reset, all GoKitLite tweens are stopped, and _Start rebuilds the run.
		/// Update calls this when reseting is set, and the result screen's restart button calls it
		/// directly.
		/// </summary>
		public void resetGame ()
		{
				cameraScript.resetCamera ();
				removeAllBullets ();
				stopEnemies ();
				// Zero shake so the new run does not start with the camera still shaking.
				cameraScript.Shake (0, 0);
				levelDoneTime = 0;
				
				if (BonusText != null) {
						BonusText.SetActive (false);	
				}
				
				if (BonusText_Flow != null) {
						BonusText_Flow.destroy ();	
				}
				
				if (Mushroom_Flow != null) {
						Mushroom_Flow.destroy ();	
				}
				
				if (accT != null) {
						accT.destroy ();	
				}
				
				if (fadeFlow != null) {
						fadeFlow.destroy ();	
						// fadeFlow is also set to null because showStatScreen treats a non-null
						// fadeFlow as a fade already in progress and would never start the
						// tutorial fade again.
						fadeFlow = null;
				}
				
				if (BlackFadeIn != null) {
						BlackFadeIn.destroy ();	
				}
				
				if (BlackFadeOut != null) {
						BlackFadeOut.destroy ();	
				}
				
				// With the pause menu open, DisableInGameMenuHUD destroys it and calls
				// togglePause, which flips the game back to running with timeScale 1.
				if (isGamePaused) {
						DisableInGameMenuHUD ();
				}
				
				// The time text for the current language is looked up again so it can be cleared
				// before _Start rebuilds the timer.
				if (isArabic ()) {
						timeText = GameObject.Find ("time_txt_ar").gameObject;	
				} else {
						timeText = GameObject.Find ("time_txt").gameObject;	
				}
				timeTextMesh = timeText.GetComponent<TextMesh> ();
				timeTextArabic = timeText.GetComponent<SetArabic3dTextHindu> ();

				timeTextMesh.text = "";			
				mainmusic_Source.Stop ();
				// Unity's Destroy takes effect at the end of the frame, so these objects still
				// exist while _Start runs later in this same call.
				Destroy (TG);
				Destroy (MB);
				Destroy (FTB);
				Destroy (GameObject.Find ("CarBody"));
				Destroy (Globals.instance.car);
				Destroy (Globals.instance.carScript);
				Destroy (carScript);
				
				GameObject[] fallObjs;
				fallObjs = GameObject.FindGameObjectsWithTag ("FallingGround");
				// Each FallingGround object has a child named mesh. When that child holds more
				// than one piece, each piece's CollapsableGround is reset; otherwise the
				// CollapsableGround on the mesh itself is.
				foreach (GameObject i in fallObjs) {
						Transform mesh = i.transform.FindChild ("mesh");
						if (mesh.childCount > 1) {
								for (int j=0; j<mesh.childCount; j++) {
										mesh.GetChild (j).GetComponent<CollapsableGround> ().reset ();	
								}
						} else {
								mesh.GetComponent<CollapsableGround> ().reset ();	
						}
				}
				
				GameObject[] fallObjs2;
				fallObjs2 = GameObject.FindGameObjectsWithTag ("FallingObjects");
				foreach (GameObject i in fallObjs2) {
						if (i.GetComponent<Snowball> () != null) {
								i.GetComponent<Snowball> ().reset ();
						}
						
						if (i.GetComponent<Stalactite> () != null) {
								i.GetComponent<Stalactite> ().reset ();
						}
				}
				// Runs after the hazard resets and before _Start, so tweens started by the new
				// run's setup are not stopped.
				GoKitLite.instance.stopAllTweens (true);
				GameObject[] birdFlockObjs;
				birdFlockObjs = GameObject.FindGameObjectsWithTag ("BirdFlocks");
				foreach (GameObject i in birdFlockObjs) {
						if (i.GetComponent<BirdFlock> () != null) {
								i.GetComponent<BirdFlock> ().reset ();
						}
				}



				// _Start rebuilds the car, HUD, weapons and enemies and shows the start screen
				// again. reseting is still true at this point, so the existing background object
				// is kept.
				_Start ();
				// DNA is cleared after _Start so the new car starts with none. The broken-glass
				// overlay that _Start switched on is then hidden.
				carScript.resetDNA ();				
				brokenGlass.renderer.enabled = false;
				
		}

		/// <summary>
		/// Sends every object tagged Bullet back to the ObjectPool instead of destroying it.
		/// </summary>
		public void removeAllBullets ()
		{
				GameObject[] PoolObjArr;
				PoolObjArr = GameObject.FindGameObjectsWithTag ("Bullet");
				foreach (GameObject i in PoolObjArr) {
						ObjectPool.instance.PoolObject (i);	
				}				
		}
		
		/// <summary>
		/// A language preference of 0 selects English and any other value selects Arabic. The
		/// choice is copied into Globals.
		/// </summary>
		void setLanguage ()
		{
				if (PlayerPrefs.GetInt ("language") == 0) {
						arabic = false;
				} else {
						arabic = true;
				}

				Globals.instance.arabic = arabic;
		}

		public bool isArabic ()
		{
				return arabic;
		}
		
		/// <summary>
		/// Caches HUD objects by fixed names, switches the language variants, resets the four drive
		/// buttons, lays the HUD out for the screen shape and hides the help overlays. Each Find
		/// here is followed by .gameObject or a component call, so a missing name throws
		/// NullReferenceException. It must run after setParallax, because setHUDToAspectRatio moves
		/// the object named bg.
		/// </summary>
		public void setHUD ()
		{
				GameObject.FindGameObjectWithTag ("HUDCamera").camera.enabled = true;
				HUD_hb = GameObject.Find ("RepairMask_HUD").transform;
				if (HUD_hb != null) {
						HUD_dna = GameObject.Find ("DNA_bar").gameObject;
						// Race mode starts the bar full because updateDNA lowers it as time
						// passes. Other modes start it almost empty and fill it as DNA is
						// collected.
						if (gameType == gameTypes.race) {
								HUD_dna.GetComponent<SpriteOffset> ().setSlice (1.0f);
						} else {
								HUD_dna.GetComponent<SpriteOffset> ().setSlice (0.0001f);
						}
				}
				
				if (isArabic ()) {
						GameObject.Find ("DNA_Ar").gameObject.renderer.enabled = true;
						GameObject.Find ("DNA_EN").gameObject.renderer.enabled = false;
						GameObject.Find ("Damage_Ar").gameObject.renderer.enabled = true;
						GameObject.Find ("Damage_EN").gameObject.renderer.enabled = false;
				} else {
						GameObject.Find ("DNA_Ar").gameObject.renderer.enabled = false;
						GameObject.Find ("DNA_EN").gameObject.renderer.enabled = true;
						GameObject.Find ("Damage_Ar").gameObject.renderer.enabled = false;
						GameObject.Find ("Damage_EN").gameObject.renderer.enabled = true;
						
				}
				
				brokenGlass = GameObject.Find ("BrokenGlass_HUD").gameObject;
				Debug.Log ("BrokenGlass scale: " + brokenGlass.transform.localScale);
								
				pause_button = GameObject.Find ("Pause_HUD").gameObject;
				replay_button = GameObject.Find ("Restart_HUD").gameObject;		
				accelerate_button = GameObject.Find ("Accelerate_HUD").gameObject;
				descelerate_button = GameObject.Find ("Descelerate_HUD").gameObject;
				rotateLeft_button = GameObject.Find ("RotateLeft_HUD").gameObject;		
				rotateRight_button = GameObject.Find ("RotateRight_HUD").gameObject;
				accelerate_touch = accelerate_button.GetComponent<TouchButton> ();
				decelerate_touch = descelerate_button.GetComponent<TouchButton> ();
				rotateLeft_touch = rotateLeft_button.GetComponent<TouchButton> ();		
				rotateRight_touch = rotateRight_button.GetComponent<TouchButton> ();
				// Clears any press state left over from the previous run or reset.
				accelerate_touch.resetButton ();
				decelerate_touch.resetButton ();
				rotateLeft_touch.resetButton ();		
				rotateRight_touch.resetButton ();
					
				tiltOn_button = GameObject.Find ("Tilt_On").gameObject;		
				tiltOff_button = GameObject.Find ("Tilt_Off").gameObject;
				
				HUD_belowTime = GameObject.Find ("HUD_belowTime");
				miniGunAmo = GameObject.Find ("HUD_BulletIcon").gameObject;
				miniMissileAmo = GameObject.Find ("HUD_MissileIcon").gameObject;
				miniTeslaAmo = GameObject.Find ("HUD_TeslaIcon").gameObject;			
				rightHUD = GameObject.Find ("Right_HUD").gameObject;
				amoText = GameObject.Find ("WeaponText_HUD").gameObject.GetComponent<TextMesh> ();
				
				HUD_wd [0] = GameObject.Find ("WhiteWeaponDot01").gameObject;
				HUD_wd [1] = GameObject.Find ("WhiteWeaponDot02").gameObject;
				HUD_wd [2] = GameObject.Find ("WhiteWeaponDot03").gameObject;
				HUD_wd [3] = GameObject.Find ("WhiteWeaponDot04").gameObject;
				HUD_wd [4] = GameObject.Find ("WhiteWeaponDot05").gameObject;
				HUD_wd [5] = GameObject.Find ("WhiteWeaponDot06").gameObject;
				HUD_wd [6] = GameObject.Find ("WhiteWeaponDot07").gameObject;
				HUD_wd [7] = GameObject.Find ("WhiteWeaponDot08").gameObject;
				HUD_wd [8] = GameObject.Find ("WhiteWeaponDot09").gameObject;
				HUD_wd [9] = GameObject.Find ("WhiteWeaponDot10").gameObject;

				HUD = GameObject.FindGameObjectWithTag ("HUD");

				//Set Medal HUD
				medal1 = HUD.transform.FindChild ("TopMiddle").transform.FindChild ("Medal_1_On").gameObject;
				medal2 = HUD.transform.FindChild ("TopMiddle").transform.FindChild ("Medal_2_On").gameObject;
				medal3 = HUD.transform.FindChild ("TopMiddle").transform.FindChild ("Medal_3_On").gameObject;
				medal1_off = HUD.transform.FindChild ("TopMiddle").transform.FindChild ("Medal_1_Off").gameObject;
				medal2_off = HUD.transform.FindChild ("TopMiddle").transform.FindChild ("Medal_2_Off").gameObject;
				medal3_off = HUD.transform.FindChild ("TopMiddle").transform.FindChild ("Medal_3_Off").gameObject;
				medal1.renderer.enabled = false;
				medal2.renderer.enabled = false;
				medal3.renderer.enabled = false;
				
				accelerate_button.transform.localScale = new Vector3 (1, 1, 1);
				descelerate_button.transform.localScale = new Vector3 (1, 1, 1);
				rotateLeft_button.transform.localScale = new Vector3 (1, 1, 1);
				rotateRight_button.transform.localScale = new Vector3 (1, 1, 1);

				if (HUD_belowTime) {
						HUD_belowTime.SetActive (false);
				}

				// Needs brokenGlass, which is cached above, and the bg object that setParallax
				// creates.
				setHUDToAspectRatio ();

				if (isArabic ()) {
						// Help objects for the chosen language are found only once, while the
						// other language's help objects are hidden on every call.
						if (hudhelp == null) {
								hudhelp = GameObject.FindGameObjectsWithTag ("TutorialHelpArabic");
						}
						hideObjectsIn (GameObject.FindGameObjectsWithTag ("TutorialHelp"));

				} else {
						if (hudhelp == null) {
								hudhelp = GameObject.FindGameObjectsWithTag ("TutorialHelp");
						}
						hideObjectsIn (GameObject.FindGameObjectsWithTag ("TutorialHelpArabic"));
				}
				
				
				// Only the first call finds the SwipeHelp objects. Once HUD_swipe[0] is set, the
				// array found then is reused on later calls.
				if (HUD_swipe != null && HUD_swipe [0] == null) {
						HUD_swipe = GameObject.FindGameObjectsWithTag ("SwipeHelp");				
				}
				
				if (isArabic ()) {
						amoText.GetComponent<SetArabic3dTextHindu> ()._Start ();
						
				}
				
				foreach (GameObject i in HUD_swipe) {
						i.renderer.enabled = false;				
				}
				
				hideHUDHelp ();	
		}
		
		/// <summary>
		/// Deactivates each object. GameObject.Find does not return inactive objects, so these are
		/// no longer found by name afterwards.
		/// </summary>
		public void hideObjectsIn (GameObject[] objects)
		{
				foreach (GameObject i in objects) {
						i.SetActive (false);
				}
		}
		
		public void hideHUDHelp ()
		{
				foreach (GameObject i in hudhelp) {
						i.SetActive (false);
				}
		}
		
		public void showHUDHelp ()
		{
				foreach (GameObject i in hudhelp) {
						i.SetActive (true);
				}
		}
		
		/// <summary>
		/// Shows the weapon help for the current language and pulses its alpha. A relative alpha
		/// change of -1 starts at 0 s and +1 at 0.4 s, each lasting 0.3 s, and the pair repeats 10
		/// times before hideWeaponHUDHelp deactivates the help. After that, Find no longer returns
		/// it, so later calls do nothing.
		/// </summary>
		public void showWeaponHUDHelp ()
		{
				GameObject weaponHelp;
				
				if (isArabic ()) {
						weaponHelp = GameObject.Find ("CurrentWeaponHelp_Ar");
				} else {
						weaponHelp = GameObject.Find ("WeaponSelected_Help");
				}
				
				if (weaponHelp != null) {
						weaponHelp.renderer.enabled = true;
						accT = new GoTweenFlow ();
						GoTween acc = new GoTween (weaponHelp, 0.3f, new GoTweenConfig ().materialColor (new Color (0, 0, 0, -1f), GoMaterialColorType.Color, true), null);
						GoTween acc2 = new GoTween (weaponHelp, 0.3f, new GoTweenConfig ().materialColor (new Color (0, 0, 0, 1f), GoMaterialColorType.Color, true), null);
						accT.setIterations (10);
						accT.insert (0f, acc);
						accT.insert (0.4f, acc2);
						accT.setOnCompleteHandler (delegate(AbstractGoTween c) {
								hideWeaponHUDHelp ();
						});
						accT.play ();
				}
		}

		/// <summary>
		/// Looks the help up by name again, so it must still be active when this runs.
		/// </summary>
		public void hideWeaponHUDHelp ()
		{
				GameObject weaponHelp = GameObject.Find (isArabic () ? "CurrentWeaponHelp_Ar" : "WeaponSelected_Help");
				weaponHelp.SetActive (false);
		}		
		
		/// <summary>
		/// cc is the car flag from storeSystem. -1 keeps the prefab's materials. Any other value
		/// indexes the customizeLoop lab material list and the car material list of the current
		/// region.
		/// </summary>
		public void setMaterialToCar (int cc)
		{				
				if (cc != -1) {
						carScript.labMesh.renderer.material = gameObject.GetComponent<customizeLoop> ().LabMaterial [cc];
						carScript.carMesh.renderer.material = gameObject.GetComponent<customizeLoop> ().Region [currentRegion].CarMaterial [cc];					
				}
				
		}

		/// <summary>
		/// Spawns the car prefab for the rgn preference and registers it in Globals. It then
		/// applies the chosen material, default ammo for all three weapons, full boost and the
		/// upgrade levels stored in UserProgress. Finally it attaches the car to a chopper when one
		/// applies.
		/// </summary>
		public void setCar ()
		{
				storeSystem sS = new storeSystem ();
				int cc = sS.getCurrentCarFlag ();
				GameObject car;
				int rgn = PlayerPrefs.GetInt ("rgn");				
				// For example, rgn 0 loads Prefabs/Region_1_Car. The car is placed 20 units right
				// of and 5 above the first ground piece, so groundArray must not be empty.
				car = (GameObject)Instantiate (Resources.Load (("Prefabs/Region_" + (rgn + 1).ToString ()) + "_Car"), new Vector3 (groundArray [0].transform.position.x + 20, groundArray [0].transform.position.y + 5, 0), Quaternion.identity);
				Globals.instance.setCar (car);
				carScript = Globals.instance.carScript;
				setMaterialToCar (cc);
				Globals.instance.carScript.setMachineGunAmo (defaultMachineGunAmmo);
				Globals.instance.carScript.setMissileGunAmo (defaultMissileAmmo);
				Globals.instance.carScript.setTeslaGunAmo (defaultTeslaAmmo);

				UserProgress progress = new UserProgress ();

				Globals.instance.carScript.setCurrentBoost (100.0f);
				// Boost level is the stored upgrade value plus one, while the weapon, repair and
				// shield levels use the stored value as it is. For example, a stored boost upgrade
				// of 2 gives boost level 3.
				Globals.instance.carScript.SetBoostLevel (progress.getCarUpgrdeValue (PlayerPrefs.GetInt ("rgn"), UserProgress.weaponType.boost) + 1);
				Globals.instance.carScript.SetMachineGunLevel (progress.getCarUpgrdeValue (PlayerPrefs.GetInt ("rgn"), UserProgress.weaponType.machineGun));				
				Globals.instance.carScript.SetMissileLevel (progress.getCarUpgrdeValue (PlayerPrefs.GetInt ("rgn"), UserProgress.weaponType.rLauncher));
				Globals.instance.carScript.SetTeslaGunLevel (progress.getCarUpgrdeValue (PlayerPrefs.GetInt ("rgn"), UserProgress.weaponType.tesal));
				Globals.instance.carScript.setRepairRate (progress.getCarUpgrdeValue (PlayerPrefs.GetInt ("rgn"), UserProgress.weaponType.repair));
				Globals.instance.carScript.SetShieldLevel (progress.getCarUpgrdeValue (PlayerPrefs.GetInt ("rgn"), UserProgress.weaponType.shield));

				setChopper ();
		}
		
		/// <summary>
		/// In region 3, a new Chopper prefab replaces any existing one at a fixed pose.
		/// DestroyImmediate removes the old object at once, so the name lookup below cannot return
		/// it. In any region, an object named Chopper gets the car snapped onto its Base with a
		/// HingeJoint, and the chopper's rotation and z position are frozen.
		/// </summary>
		void setChopper ()
		{
				if (currentRegion == 3) {
						if (chopper != null) {
								DestroyImmediate (chopper.gameObject);
						}
						
						Vector3 chppPos = new Vector3 (4.27f, 66.61f, 0);
						Quaternion chppRot = Quaternion.Euler (new Vector3 (13.41f, 90, 0));
						GameObject chpObj = (GameObject)Instantiate (Resources.Load ("Prefabs/Chopper"), chppPos, chppRot);
						chopper = chpObj.GetComponent<Chopper> ();
						chpObj.name = "Chopper";
				}

				if (GameObject.Find ("Chopper") != null) {
						print (GameObject.Find ("Chopper").GetComponent<Chopper> ());

						chopper = GameObject.Find ("Chopper").GetComponent<Chopper> ();
						if (chopper != null) {
								chopper.car = Globals.instance.car;
								chopper.car.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
								// The car's rotation is zeroed and it is moved onto Base before
								// the joint is added, so the hinge connects at that pose.
								chopper.car.transform.position = chopper.Base.transform.position;
								carScript.snapTo (chopper.Base);
								chopper.car.AddComponent<HingeJoint> ();
								chopper.car.hingeJoint.connectedBody = chopper.Base.rigidbody;
								chopper.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
						}
				}	
		}
		
		/// <summary>
		/// Spawns the background at (60, 0, 1111) and names it bg, the name that
		/// setHUDToAspectRatio and the reset check in _Start look for. The tutorial uses a fixed
		/// prefab with three layers. Other levels use the EditorLoop's sky list or TheSky, indexed
		/// by region, and each layer found by name gets _Awake called on its
		/// CarOffsetParallaxScroll.
		/// </summary>
		void setParallax ()
		{
			if (tutorialLevel) {
				GameObject p = (GameObject)Instantiate (Resources.Load ("Prefabs/Tutorial_Parallax"), new Vector3 (60f, 0, 1111), Quaternion.identity);
				p.gameObject.name = "bg";
				p.transform.FindChild ("sky").GetComponent<CarOffsetParallaxScroll> ()._Awake ();
				p.transform.FindChild ("LightGround").GetComponent<CarOffsetParallaxScroll> ()._Awake ();
				p.transform.FindChild ("DarkGround").GetComponent<CarOffsetParallaxScroll> ()._Awake ();
			} else {

				int i = 0;
				GameObject p;
			
				if (GameObject.FindGameObjectWithTag ("EditorLoop") != null) {
					i = GameObject.FindGameObjectWithTag ("EditorLoop").GetComponent<EditorLoop> ().regionNumber;
					p = (GameObject)Instantiate (GameObject.FindGameObjectWithTag ("EditorLoop").GetComponent<EditorLoop> ().TheSky[i].gameObject, new Vector3 (60f, 0, 1111), Quaternion.identity);
				} else {
					i = PlayerPrefs.GetInt ("rgn");
					p = (GameObject)Instantiate (TheSky [i], new Vector3 (60f, 0, 1111), Quaternion.identity);
				}	
				p.gameObject.name = "bg";


				// Backgrounds may lack any of these layers; a layer is started only when the child
				// exists and carries the scroll component.
				if (p.transform.FindChild ("sky") && p.transform.FindChild ("sky").GetComponent<CarOffsetParallaxScroll> () != null) {
					p.transform.FindChild ("sky").GetComponent<CarOffsetParallaxScroll> ()._Awake ();
				}
				if (p.transform.FindChild ("clouds") && p.transform.FindChild ("clouds").GetComponent<CarOffsetParallaxScroll> () != null) {
					p.transform.FindChild ("clouds").GetComponent<CarOffsetParallaxScroll> ()._Awake ();
				}
				if (p.transform.FindChild ("LightGround") && p.transform.FindChild ("LightGround").GetComponent<CarOffsetParallaxScroll> () != null) {
					p.transform.FindChild ("LightGround").GetComponent<CarOffsetParallaxScroll> ()._Awake ();
				}
				if (p.transform.FindChild ("tower") && p.transform.FindChild ("tower").GetComponent<CarOffsetParallaxScroll> () != null) {
					p.transform.FindChild ("tower").GetComponent<CarOffsetParallaxScroll> ()._Awake ();
				}
				if (p.transform.FindChild ("DarkGround") && p.transform.FindChild ("DarkGround").GetComponent<CarOffsetParallaxScroll> () != null) {
					p.transform.FindChild ("DarkGround").GetComponent<CarOffsetParallaxScroll> ()._Awake ();
				}
				if (p.transform.FindChild ("city") && p.transform.FindChild ("city").GetComponent<CarOffsetParallaxScroll> () != null) {
					p.transform.FindChild ("city").GetComponent<CarOffsetParallaxScroll> ()._Awake ();
				}
				if (p.transform.FindChild ("fog") && p.transform.FindChild ("fog").GetComponent<CarOffsetParallaxScroll> () != null) {
					p.transform.FindChild ("fog").GetComponent<CarOffsetParallaxScroll> ()._Awake ();
				}
			}		
		}
		
		/// <summary>
		/// Finds the missile base, turret and front bolt by name and sets three values per weapon
		/// that change linearly with the car's upgrade level. For example, machine-gun level 4
		/// gives 1.0 - 0.2 = 0.8, 1 + RoundToInt(0.4) = 1, and 1500 + 200 = 1700. The current
		/// weapon is then set to -1, which the HUD treats as no weapon. Nothing happens while
		/// carScript is null.
		/// </summary>
		private void setWeapons ()
		{
				if (carScript != null) {
						MB = GameObject.Find ("Missile Base").GetComponent<MissileBase> ();
						TG = GameObject.Find ("Turret").GetComponent<Turret> ();
						FTB = GameObject.Find ("FrontBolt").GetComponent<TeslaBolt> ();
						
						int mglevel = carScript.getMachineGunLevel ();
						int mslevel = carScript.getMissileGunLevel ();
						int tslevel = carScript.getTeslaGunLevel ();
						
						TG.updateWeapon (1.0f - (mglevel * 0.05f), 1 + Mathf.RoundToInt (mglevel * 0.1f), 1500 + (50 * mglevel));
						// At level 4, the missile values are 2.6, 7 and 2700, and the tesla values
						// are 4.52, 14 and 2200.
						MB.updateWeapon (3 - (mslevel * .1f), 3 + mslevel, 2500 + (50 * mslevel));
						FTB.updateWeapon (5 - (tslevel * .12f), 6 + (tslevel * 2), 2000 + (50 * tslevel));
						
						// Weapon -1 makes updateWeaponsHUD hide the right-hand weapon HUD and
						// Update skip the missile and tesla firing paths.
						Globals.instance.carScript.setCurrentWeapon (-1);
				}
		}

		/// <summary>
		/// Builds or rebuilds one run of the level; Start and resetGame both call it. Setup order
		/// matters: the background before setHUD, the car before setWeapons, resetLevelValues
		/// before setMedalPoints so that totalDNA ends up as the third threshold, and loadEnemies
		/// before each weapon receives EnemyArr. Outside the editor it ends on the start screen
		/// with timeScale 0 and tiltHelpScreen set. In the editor the run starts at once.
		/// </summary>
		public void _Start ()
		{
				setLanguage ();
				// The mushroom guide is only offered on level rg01-l06.wix while gameGuide03 is
				// missing or 0.
				if (!PlayerPrefs.HasKey ("gameGuide03") || PlayerPrefs.GetInt ("gameGuide03") == 0) {
						if (PlayerPrefs.GetString ("level") == "rg01-l06.wix") {			
								mushroomTutorial = true;
						}
				}


				// An ad is requested at the start of every run; the result screen shows it later.
				InMobiAndroid.loadAction ("", adLoadPlacementId);
				bonusTime = 0f;
				levelDoneTime = 0f;
				previousDNA = 0;
				levelDone = false;
				isGameOver = false;
				quitingGame = false;
				
				// An AudioSource is added and its clip chosen only when none exists yet. On a
				// reset, the existing source and clip are reused. A region outside the four listed
				// cases leaves mainmusic_Clip unchanged.
				if (gameObject.GetComponent<AudioSource> () != null) {
				} else {
						mainmusic_Source = gameObject.AddComponent<AudioSource> ();
						switch ((region)regionNumber) {
						case region.jungle:
								mainmusic_Clip = Resources.Load ("Music/Region01-Music") as AudioClip;
								break;
						case region.desert:
								mainmusic_Clip = Resources.Load ("Music/Region02-Music") as AudioClip;
								break;
						case region.ice:
								mainmusic_Clip = Resources.Load ("Music/Region03-Music") as AudioClip;
								break;
						case region.sky:
								mainmusic_Clip = Resources.Load ("Music/Region04-Music") as AudioClip;
								break;
						}
						mainmusic_Source.clip = mainmusic_Clip;
				}
				
				mainmusic_Source.loop = true;
				mainmusic_Source.Play ();
				// The music preference is used as a percentage; for example, 80 gives a volume of
				// 0.8.
				mainmusic_Source.volume = PlayerPrefs.GetInt ("music") * 0.01f;
				
				//NOT EDITOR LOOP
				if (!GameObject.FindGameObjectWithTag ("EditorLoop")) {
						// Game path: the region comes from preferences, and setCar spawns a new
						// car at full health.
						currentRegion = PlayerPrefs.GetInt ("rgn");
						setCar ();
						Globals.instance.carScript.setHealth (defaultHealth);
						// During a reset the old background is kept. Otherwise one is built only
						// if no bg exists yet.
						if (!reseting) {
								if (GameObject.Find ("bg") == null) {
										setParallax ();
								}
						}
				
						// Removes any result screen left from the previous run.
						if (statScreen) {
								Destroy (statScreen);
						}
									
						if (gameType == gameTypes.race) {
								if (isArabic ()) {
										timeText = GameObject.Find ("time_txt_ar").gameObject;	
								} else {
										timeText = GameObject.Find ("time_txt").gameObject;	
								}
								timeTextMesh = timeText.GetComponent<TextMesh> ();
								timeTextArabic = timeText.GetComponent<SetArabic3dTextHindu> ();
						}
				} else {
						//EDITOR LOOP
						currentRegion = GameObject.FindGameObjectWithTag ("EditorLoop").GetComponent<EditorLoop> ().regionNumber;
						Globals.instance.setCar (GameObject.FindGameObjectWithTag ("Car"));
						carScript = Globals.instance.car.GetComponent<CarBody> ();
						setChopper ();
			
						gameType = GameObject.FindGameObjectWithTag ("EditorLoop").GetComponent<EditorLoop> ().gameType;
				
						setParallax ();
			
						if (statScreen) {
								Destroy (statScreen);
						}
				
						// The editor has no start screen or countdown, so the race timer and its
						// HUD start here.
						if (gameType == gameTypes.race) {
				
								if (isArabic ()) {
										timeText = GameObject.Find ("time_txt_ar").gameObject;	
								} else {
										timeText = GameObject.Find ("time_txt").gameObject;	
								}

								timeTextMesh = timeText.GetComponent<TextMesh> ();
								timeTextArabic = timeText.GetComponent<SetArabic3dTextHindu> ();
								timeText.GetComponent<MeshRenderer> ().enabled = true;

								levelTime = new TimerClass ();
								levelTime.StartTimer ();
								if (HUD_belowTime) {
										HUD_belowTime.SetActive (true);
								}
						}
				}
		
				// The HUD is set up after the background exists, because the aspect-ratio layout
				// moves bg.
				setHUD ();
		
				gameCamera = GameObject.FindGameObjectWithTag ("MainCamera");
				Globals.instance.setCamera (gameCamera);
		
				if (isArabic ()) {
						BonusText = gameCamera.transform.FindChild ("BonusText_ar").gameObject;					
				} else {
						BonusText = gameCamera.transform.FindChild ("BonusText").gameObject;		
				}
		
				cameraScript = null;
				cameraScript = gameCamera.GetComponent<CameraFollow> ();
		
				// TouchManager is added only once and reused across resets, but its _Start runs on
				// every run.
				if (gameObject.GetComponent<TouchManager> () == null) {
						gameObject.AddComponent<TouchManager> ();
				}
				touchManager = gameObject.GetComponent<TouchManager> ();
				touchManager._Start ();

				cameraScript._Start ();
				// The camera starts at its minimum x, keeping its current height and its
				// configured z distance.
				gameCamera.transform.position = new Vector3 (cameraScript.minX, gameCamera.transform.position.y, cameraScript.z_distance);
		
				setWeapons ();
				resetLevelValues ();
		
				if (!GameObject.FindGameObjectWithTag ("EditorLoop")) {
						// Medal thresholds come from the level's DNA1Star, DNA2Star and DNA3Star,
						// or from the EditorLoop.
						setMedalPoints (DNA1Star, DNA2Star, DNA3Star);
				} else {
						setMedalPoints (GameObject.FindGameObjectWithTag ("EditorLoop").GetComponent<EditorLoop> ().getDNA1Star (), GameObject.FindGameObjectWithTag ("EditorLoop").GetComponent<EditorLoop> ().getDNA2Star (), GameObject.FindGameObjectWithTag ("EditorLoop").GetComponent<EditorLoop> ().getDNA3Star ());
				}
				// Enemies must be loaded before the weapons below receive EnemyArr.
				loadEnemies ();
				loadCollectibles ();				

				MB._Start ();
				MB.setEnemies (EnemyArr);
				TG._Start ();
				TG.setEnemies (EnemyArr);
				FTB._Start ();
				FTB.setEnemies (EnemyArr);
				
				// The game is marked running here even though the start screen below freezes time.
				// Time.timeScale 0 is what holds the level until the Next button is pressed.
				isGamePaused = false;
				enableGameHUD ();
				reseting = false;
				resetingFromHUD = false;				
				brokenGlass.renderer.enabled = true;
				// Parked at local x -2040. Update moves it back to local (0, 0, 10) once its world
				// x drops below -1, and updateHealth decides on each frame whether it shows.
				brokenGlass.transform.localPosition = new Vector3 (-2040, 0, 10);

				levelZoomOutCounter = Time.time;

				if (!GameObject.FindGameObjectWithTag ("EditorLoop")) {
						disableGameHUD ();
						GameObject startScreen = enableStartScreen ();				

						// Adventure start screens list the DNA needed for each medal.
						if (gameType == gameTypes.adventure) {
							startScreen.transform.FindChild ("medals1_txt").GetComponent<TextMesh> ().text = DNA1Star.ToString () + " DNA";
							startScreen.transform.FindChild ("medals2_txt").GetComponent<TextMesh> ().text = DNA2Star.ToString () + " DNA";
							startScreen.transform.FindChild ("medals3_txt").GetComponent<TextMesh> ().text = DNA3Star.ToString () + " DNA";
						}
						else if (gameType == gameTypes.race) {
							// Race thresholds are seconds, shown as minutes and seconds with a
							// fixed :00 ending. For example, DNA1Star 95 gives "0", then
							// Floor(95/60) = 1, then 95 - 60 = 35, so the text is 01:35:00. The
							// fastest threshold goes to the three-medal text.
							string time3min = "0" + System.Math.Floor ((float)DNA1Star/60) + ":" + (DNA1Star - Mathf.Floor ((float)DNA1Star/60) * 60) + ":00"; 
							string time2min = "0" + System.Math.Floor ((float)DNA2Star/60) + ":" + (DNA2Star - Mathf.Floor ((float)DNA2Star/60) * 60) + ":00"; 
							string time1min = "0" + System.Math.Floor ((float)DNA3Star/60) + ":" + (DNA3Star - Mathf.Floor ((float)DNA3Star/60) * 60) + ":00"; 
							startScreen.transform.FindChild ("En").FindChild ("medals3_txt").GetComponent<TextMesh> ().text = time3min.ToString ();
							startScreen.transform.FindChild ("En").FindChild ("medals2_txt").GetComponent<TextMesh> ().text = time2min.ToString (); 
							startScreen.transform.FindChild ("En").FindChild ("medals1_txt").GetComponent<TextMesh> ().text = time1min.ToString ();
							startScreen.transform.FindChild ("En").FindChild ("levelname_txt").GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("lvlname").ToUpper ();

							UserProgress progress = new UserProgress (); 
							float previousBestTime = progress.getBestTime (PlayerPrefs.GetInt ("rgn"), PlayerPrefs.GetInt ("lvl"));

							string pT_min = "00";
							string pT_sec = "00";
							string pT_milliS = "00";	

							// A best time of 9999 hides the previous-time icon. Any other value is
							// formatted; for example, 83.456 s gives minutes 01, seconds 23, and
							// hundredths Floor(8345.6 % 100) = 45, shown as 01:23:45.
							if (previousBestTime != 9999) {
									pT_min = Mathf.Floor (previousBestTime / 60) < 10 ? "0" + Mathf.Floor (previousBestTime / 60).ToString () : Mathf.Floor (previousBestTime / 60).ToString ();
									pT_sec = Mathf.Floor (previousBestTime % 60) < 10 ? "0" + Mathf.Floor (previousBestTime % 60).ToString () : Mathf.Floor (previousBestTime % 60).ToString ();
									pT_milliS = Mathf.Floor ((previousBestTime * 100) % 100) < 10 ? "0" + Mathf.Floor ((previousBestTime * 100) % 100).ToString () : Mathf.Floor ((previousBestTime * 100) % 100).ToString ();
									
									startScreen.transform.FindChild ("En").FindChild ("PreviousTimeIcon").gameObject.SetActive (true);
									startScreen.transform.FindChild ("En").FindChild ("PreviousTimeIcon").FindChild ("previousTime").GetComponent<TextMesh> ().text = pT_min + ":" + pT_sec + ":" + pT_milliS;
								} else {
									startScreen.transform.FindChild ("En").FindChild ("PreviousTimeIcon").gameObject.SetActive (false);
								}

							// Both the English and the Arabic children are filled in, and the one
							// that does not match the language is deactivated.
							// SetArabic3dTextHindu._Start is run again after each Arabic text
							// change.
							if (isArabic ()) {
								startScreen.transform.FindChild ("Ar").FindChild ("medals3_txt").GetComponent<TextMesh> ().text = time3min.ToString ();
								startScreen.transform.FindChild ("Ar").FindChild ("medals2_txt").GetComponent<TextMesh> ().text = time2min.ToString ();
								startScreen.transform.FindChild ("Ar").FindChild ("medals1_txt").GetComponent<TextMesh> ().text = time1min.ToString ();
								startScreen.transform.FindChild ("Ar").FindChild ("medals3_txt").GetComponent<SetArabic3dTextHindu> ()._Start ();
								startScreen.transform.FindChild ("Ar").FindChild ("medals2_txt").GetComponent<SetArabic3dTextHindu> ()._Start ();
								startScreen.transform.FindChild ("Ar").FindChild ("medals1_txt").GetComponent<SetArabic3dTextHindu> ()._Start ();
								startScreen.transform.FindChild ("Ar").FindChild ("levelname_txt").GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("lvlname").ToUpper ();
								startScreen.transform.FindChild ("Ar").FindChild ("levelname_txt").GetComponent<SetArabic3dTextHindu> ()._Start ();

								if (previousBestTime != 9999) {
									startScreen.transform.FindChild ("Ar").FindChild ("PreviousTimeIcon").gameObject.SetActive (true);
									startScreen.transform.FindChild ("Ar").FindChild ("PreviousTimeIcon").FindChild ("previousTime").GetComponent<TextMesh> ().text = pT_min + ":" + pT_sec + ":" + pT_milliS;
									startScreen.transform.FindChild ("Ar").FindChild ("PreviousTimeIcon").FindChild ("previousTime").GetComponent<SetArabic3dTextHindu> ()._Start ();
								} else {
									startScreen.transform.FindChild ("Ar").FindChild ("PreviousTimeIcon").gameObject.SetActive (false);
								}
									
								startScreen.transform.FindChild ("En").gameObject.SetActive (false);
								startScreen.transform.FindChild ("En").FindChild ("PreviousTimeIcon").gameObject.SetActive (false);
							} else {
								startScreen.transform.FindChild ("Ar").gameObject.SetActive (false);
								startScreen.transform.FindChild ("Ar").FindChild ("PreviousTimeIcon").gameObject.SetActive (false);
							}

						}
				
						// The start screen's Next button. Its collider is enabled here and
						// disabled again in Update once the button is pressed.
						tutorialHelp_Next = GameObject.FindGameObjectWithTag ("StartScreen").transform.FindChild ("TutorialHelp_Next").gameObject;
						tiltHelpScreen = true;
						tutorialHelp_Next.GetComponent<BoxCollider> ().enabled = true;
						// Time stays frozen until Next is pressed. Unity does not run FixedUpdate
						// while Time.timeScale is 0, so during this time only the calls in Update
						// drive the car.
						Time.timeScale = 0;	
				}
								
				TargetLock = GameObject.Find ("TargetLock_Weapon");
				TargetLock_Animation = TargetLock.GetComponent<SpriteAnimation> ();
				Globals.instance.TargetLock = TargetLock;
				Globals.instance.TargetLock_Animation = TargetLock_Animation;
				
				// weaponHUD_On is forced to true so that disableWeaponsHUD really hides the weapon
				// HUD instead of returning early.
				weaponHUD_On = true;
				disableWeaponsHUD ();

				// Flurry Stuff
				WSFlurryBinding.Instance.logEvent(regionName[PlayerPrefs.GetInt ("rgn")] + " " + PlayerPrefs.GetInt ("lvl"), new Dictionary<string, string> {{"Played", "play"}}, false);
		}
		
		/// <summary>
		/// Turns on every MeshRenderer under StartScreen and returns that object. Only renderers
		/// are switched; the object itself stays active.
		/// </summary>
		private GameObject enableStartScreen ()
		{
				GameObject startScreen = GameObject.Find ("StartScreen").gameObject;
				
				if (startScreen != null) {
						MeshRenderer[] childs = startScreen.GetComponentsInChildren<MeshRenderer> ();
						foreach (MeshRenderer child in childs) {
								child.enabled = true;			
						}
				}		

				isStartScreenEnabled = true;
				return startScreen;
		}
		
		/// <summary>
		/// Counterpart of enableStartScreen; clearing isStartScreenEnabled lets OnApplicationPause
		/// open the pause menu.
		/// </summary>
		private void disableStartScreen ()
		{
				GameObject startScreen = GameObject.Find ("StartScreen").gameObject;
				MeshRenderer[] childs = startScreen.GetComponentsInChildren<MeshRenderer> ();
				foreach (MeshRenderer child in childs) {
						child.enabled = false;			
				}	
		
				isStartScreenEnabled = false;
		}

		/// <summary>
		/// Moves the HUD to local z -80, and enableGameHUD puts it back at 0. The objects stay
		/// active, so cached references and later Find calls on HUD children keep working.
		/// </summary>
		public void disableGameHUD ()
		{
				HUD.transform.localPosition = new Vector3 (0, 0, -80);
		}
		
		public void enableGameHUD ()
		{
				HUD.transform.localPosition = new Vector3 (0, 0, 0);
		}
		
		/// <summary>
		/// weaponHUD_On stops repeated calls from walking the children every frame. Renderers of
		/// Right_HUD's direct children are only toggled when the state actually changes.
		/// </summary>
		public void disableWeaponsHUD ()
		{
				if (weaponHUD_On) {
						for (int i=0; i<rightHUD.transform.childCount; i++) {
								rightHUD.transform.GetChild (i).gameObject.renderer.enabled = false;
						}
						weaponHUD_On = false;
				}
		}
		
		public void enableWeaponsHUD ()
		{
				if (!weaponHUD_On) {
						for (int i=0; i<rightHUD.transform.childCount; i++) {
								rightHUD.transform.GetChild (i).gameObject.renderer.enabled = true;
						}
						weaponHUD_On = true;
				}
		}
		
		/// <summary>
		/// Called every frame through GUI_Update. Weapon -1 hides the right-hand HUD; any other
		/// weapon shows it and refreshes the level dots and the ammo count.
		/// </summary>
		public void updateWeaponsHUD ()
		{
				if (carScript.getCurrentWeapon () == -1) {
						disableWeaponsHUD ();
				} else {
						enableWeaponsHUD ();
						updateHUDCurrentWeaponLevel ();
						updateWeaponAmo ();
				}
		}

		/// <summary>
		/// Shows the icon for weapon 0 (machine gun), 1 (missile) or 2 (tesla) and lights one dot
		/// per level. For example, level 3 lights dots 0 to 2 and hides dots 3 to 9. Any level
		/// above 10 lights all ten. Weapon -1 keeps level 1.
		/// </summary>
		public void updateHUDCurrentWeaponLevel ()
		{
				int level = 1;
				switch (carScript.getCurrentWeapon ()) {
				case -1:
						break;
				case 0:
						miniGunAmo.renderer.enabled = true;
						miniMissileAmo.renderer.enabled = false;
						miniTeslaAmo.renderer.enabled = false;
						level = carScript.getMachineGunLevel ();
						break;
				case 1:
						miniMissileAmo.renderer.enabled = true;
						miniGunAmo.renderer.enabled = false;
						miniTeslaAmo.renderer.enabled = false;
						level = carScript.getMissileGunLevel ();			
						break;
				case 2:
						miniTeslaAmo.renderer.enabled = true;
						miniGunAmo.renderer.enabled = false;
						miniMissileAmo.renderer.enabled = false;
						level = carScript.getTeslaGunLevel ();			
						break;
				}
				
				if (level > 0) {
						HUD_wd [0].renderer.enabled = true;	
				} else {
						HUD_wd [0].renderer.enabled = false;	
				}
				
				if (level > 1) {
						HUD_wd [1].renderer.enabled = true;	
				} else {
						HUD_wd [1].renderer.enabled = false;	
				}
				
				if (level > 2) {
						HUD_wd [2].renderer.enabled = true;	
				} else {
						HUD_wd [2].renderer.enabled = false;	
				}
				
				if (level > 3) {
						HUD_wd [3].renderer.enabled = true;	
				} else {
						HUD_wd [3].renderer.enabled = false;	
				}
				
				if (level > 4) {
						HUD_wd [4].renderer.enabled = true;	
				} else {
						HUD_wd [4].renderer.enabled = false;	
				}
				
				if (level > 5) {
						HUD_wd [5].renderer.enabled = true;	
				} else {
						HUD_wd [5].renderer.enabled = false;	
				}
				
				if (level > 6) {
						HUD_wd [6].renderer.enabled = true;	
				} else {
						HUD_wd [6].renderer.enabled = false;	
				}
				
				if (level > 7) {
						HUD_wd [7].renderer.enabled = true;	
				} else {
						HUD_wd [7].renderer.enabled = false;	
				}
				
				if (level > 8) {
						HUD_wd [8].renderer.enabled = true;	
				} else {
						HUD_wd [8].renderer.enabled = false;	
				}
				
				if (level > 9) {
						HUD_wd [9].renderer.enabled = true;	
				} else {
						HUD_wd [9].renderer.enabled = false;	
				}
				
		}
		
		/// <summary>
		/// Shows the ammo of the current weapon, or 0 for weapon -1, and redraws the Arabic digits
		/// after each change.
		/// </summary>
		public void updateWeaponAmo ()
		{
				int i =0;

				switch (carScript.getCurrentWeapon ()) {
				case -1:					
						break;
				case 0:
						i = carScript.getMachineGunAmo ();								
						break;
				case 1:
						i = carScript.getMissileGunAmo ();								
						break;
				case 2:
						i = carScript.getTeslaGunAmo ();								
						break;
				}

				amoText.text = i.ToString ();	
				
				if (isArabic ()) {
						amoText.GetComponent<SetArabic3dTextHindu> ()._Start ();
				}
		}

		/// <summary>
		/// Starts the countdown at n on BonusText. The text flies in from local z 144 to 26 in 0.2
		/// s with elastic easing, then from 0.5 s slides to x 13 in 0.1 s. When the flow ends,
		/// completeCountdownText shows the next step. In Arabic, the shown glyph is the first entry
		/// of ArabicInt.Int whatever n is.
		/// </summary>
		public void animateCountdownText (int n)
		{
				TextMesh tM = BonusText.GetComponent<TextMesh> ();
				tM.text = n.ToString ();
				
				if (isArabic ()) {
						BonusText.GetComponent<SetArabic3dText> ().text = BonusText.GetComponent<ArabicInt> ().Int [0];
						BonusText.GetComponent<SetArabic3dText> ().updateText ();																
				}
				
				tM.anchor = TextAnchor.MiddleCenter;
				tM.alignment = TextAlignment.Center;
				tM.characterSize = 0.68f;
				BonusText.transform.localPosition = new Vector3 (0, 6.5f, 144);
				BonusText.active = true;

				GoTween p = new GoTween (BonusText.transform, 0.2f, new GoTweenConfig ().localPosition (new Vector3 (0f, 6.5f, 26f)));
				p.easeType = GoEaseType.ElasticOut;

				GoTween p2 = new GoTween (BonusText.transform, 0.1f, new GoTweenConfig ().localPosition (new Vector3 (13f, 6.5f, 26f)));
				p2.easeType = GoEaseType.SineIn;
				
				BonusText_Flow = new GoTweenFlow ();
				BonusText_Flow.insert (0.0f, p);
				BonusText_Flow.insert (0.5f, p2);
				BonusText_Flow.setOnCompleteHandler (delegate(AbstractGoTween c) {
						completeCountdownText ();
				});
				BonusText_Flow.play ();
		}

		/// <summary>
		/// Moves the countdown on by one step each time a flow finishes. In English the number is
		/// parsed and lowered: 3, 2, 1, then 0 is replaced by GO!. The flow after GO! hides the
		/// text, clears tiltHelpScreen and, in race mode, shows the time text and starts a new
		/// TimerClass. In Arabic the text steps through ArabicInt.Int, and the last entry ends the
		/// countdown the same way.
		/// </summary>
		public void completeCountdownText ()
		{
				
				if (isArabic ()) {
						ArabicInt arabicInt = BonusText.GetComponent<ArabicInt> ();
						TextMesh tM = BonusText.GetComponent<TextMesh> ();
						int j = 0;
						bool isLast = false;
						print ("complete countdown");
						
						// Finds the entry equal to the shown text and moves on to the next one. A
						// match at the last index marks the countdown as finished.
						for (int i=0; i<arabicInt.Int.Length; i ++) {
								if (arabicInt.Int [i] == BonusText.GetComponent<SetArabic3dText> ().text.ToString ()) {
										
										if (i + 1 < arabicInt.Int.Length) {
												BonusText.GetComponent<SetArabic3dText> ().text = arabicInt.Int [i + 1];
												BonusText.GetComponent<SetArabic3dText> ().updateText ();										
												break;
										} else {
												isLast = true;
										}
								}
						}
						
						// Each step before the last builds a new flow that calls back here when it
						// completes, so the countdown runs as a chain of flows.
						if (!isLast) {

								tM.anchor = TextAnchor.MiddleCenter;
								tM.alignment = TextAlignment.Center;
								tM.characterSize = 0.75f;
								BonusText.transform.localPosition = new Vector3 (-3, 6.5f, 144);
								BonusText.active = true;
								
								GoTween p = new GoTween (BonusText.transform, 0.2f, new GoTweenConfig ().localPosition (new Vector3 (0f, 6.5f, 26f)));
								p.easeType = GoEaseType.ElasticOut;
								
								GoTween p2 = new GoTween (BonusText.transform, 0.1f, new GoTweenConfig ().localPosition (new Vector3 (13f, 6.5f, 26f)));
								p2.easeType = GoEaseType.SineIn;
								
								BonusText_Flow = new GoTweenFlow ();
								BonusText_Flow.insert (0.0f, p);
								BonusText_Flow.insert (0.5f, p2);
								BonusText_Flow.play ();
								
								BonusText_Flow.setOnCompleteHandler (delegate(AbstractGoTween c) {
										completeCountdownText ();
								});
								
						} else {
								BonusText.active = false;
								tiltHelpScreen = false;
								if (gameType == gameTypes.race) {
										
										if (isArabic ()) {
											timeText = GameObject.Find ("time_txt_ar").gameObject;
										} else {
											timeText = GameObject.Find ("time_txt").gameObject;
										}
										
										timeText.GetComponent<MeshRenderer> ().enabled = true;								
										levelTime = new TimerClass ();
										levelTime.StartTimer ();
										if (HUD_belowTime) {
												HUD_belowTime.SetActive (true);
										}
								} else {
										if (isArabic ()) {
												timeText = GameObject.Find ("time_txt_ar").gameObject;		
										} else {
												timeText = GameObject.Find ("time_txt").gameObject;		
										}
										
										timeText.GetComponent<MeshRenderer> ().enabled = false;
										if (gameType == gameTypes.race) {
										timeText.GetComponent<MeshRenderer> ().enabled = true;								
										levelTime = new TimerClass ();
										levelTime.StartTimer ();
												if (HUD_belowTime) {
														HUD_belowTime.SetActive (true);
												}
										}
								}
						}
				} else if (BonusText.GetComponent<TextMesh> ().text == "GO!") {
						BonusText.active = false;
						tiltHelpScreen = false;
						if (gameType == gameTypes.race) {
								
								if (isArabic ()) {
										timeText = GameObject.Find ("time_txt_ar").gameObject;
								} else {
										timeText = GameObject.Find ("time_txt").gameObject;
								}
								
								timeText.GetComponent<MeshRenderer> ().enabled = true;								
								levelTime = new TimerClass ();
								levelTime.StartTimer ();
								if (HUD_belowTime) {
										HUD_belowTime.SetActive (true);
								}
						} else {
								if (isArabic ()) {
										timeText = GameObject.Find ("time_txt_ar").gameObject;		
								} else {
										timeText = GameObject.Find ("time_txt").gameObject;		
								}
								
								timeText.GetComponent<MeshRenderer> ().enabled = false;
								if (gameType == gameTypes.race) {
									timeText.GetComponent<MeshRenderer> ().enabled = true;								
									levelTime = new TimerClass ();
									levelTime.StartTimer ();
										if (HUD_belowTime) {
												HUD_belowTime.SetActive (true);
										}
								} else {
										timeText.GetComponent<MeshRenderer> ().enabled = false;
								}
						}
				} else {
						// Text that is already below 1 hides BonusText and ends the start phase
						// without a GO! step.
						if (int.Parse (BonusText.GetComponent<TextMesh> ().text) < 1) {
								BonusText.active = false;
								tiltHelpScreen = false;
						} else {
								TextMesh tM = BonusText.GetComponent<TextMesh> ();				
								// For example, 1 becomes 0, which is replaced by GO!, so the next
								// callback takes the GO! branch.
								tM.text = (int.Parse (tM.text) - 1).ToString ();
								if (int.Parse (tM.text) < 1) {
										tM.text = "GO!";
								}
								tM.anchor = TextAnchor.MiddleCenter;
								tM.alignment = TextAlignment.Center;
								tM.characterSize = 0.75f;
								BonusText.transform.localPosition = new Vector3 (-3, 6.5f, 144);
								BonusText.active = true;
								
								GoTween p = new GoTween (BonusText.transform, 0.2f, new GoTweenConfig ().localPosition (new Vector3 (0f, 6.5f, 26f)));
								p.easeType = GoEaseType.ElasticOut;
								
								GoTween p2 = new GoTween (BonusText.transform, 0.1f, new GoTweenConfig ().localPosition (new Vector3 (13f, 6.5f, 26f)));
								p2.easeType = GoEaseType.SineIn;
								
								BonusText_Flow = new GoTweenFlow ();
								BonusText_Flow.insert (0.0f, p);
								BonusText_Flow.insert (0.5f, p2);
								BonusText_Flow.play ();
								
								BonusText_Flow.setOnCompleteHandler (delegate(AbstractGoTween c) {
										completeCountdownText ();
								});
						}
				}
		}

		/// <summary>
		/// Arabic variant. The index picks a prepared string from ArabicString.String; Update
		/// passes 5 to 7 for the flip bonuses and 8 for the swipe guide. The text eases in over 0.5
		/// s, holds until 1.5 s, slides out in 0.2 s and is then deactivated.
		/// </summary>
		public void animateBonusText (int bonusString)
		{
				TextMesh tM = BonusText.GetComponent<TextMesh> ();
				BonusText.GetComponent<SetArabic3dText> ().text = BonusText.GetComponent<ArabicString> ().String [bonusString];
				BonusText.GetComponent<SetArabic3dText> ().updateText ();
				tM.anchor = TextAnchor.MiddleCenter;
				tM.alignment = TextAlignment.Center;
				tM.characterSize = 0.45f;
				BonusText.transform.localPosition = new Vector3 (-4f, 6.5f, 144f);
				BonusText.active = true;
				
				GoTween p = new GoTween (BonusText.transform, 0.5f, new GoTweenConfig ().localPosition (new Vector3 (0f, 6.5f, 26f)));
				p.easeType = GoEaseType.ElasticOut;
				
				GoTween p2 = new GoTween (BonusText.transform, 0.2f, new GoTweenConfig ().localPosition (new Vector3 (13f, 6.5f, 26f)));
				p2.easeType = GoEaseType.SineIn;
				
				BonusText_Flow = new GoTweenFlow ();
				BonusText_Flow.insert (0.0f, p);
				BonusText_Flow.insert (1.5f, p2);
				BonusText_Flow.setOnCompleteHandler (delegate(AbstractGoTween c) {
						BonusText.active = false;

				});
				BonusText_Flow.play ();
		}

		/// <summary>
		/// English variant with the same timing as the Arabic one.
		/// </summary>
		public void animateBonusText (string bonusString)
		{
				TextMesh tM = BonusText.GetComponent<TextMesh> ();
				tM.text = bonusString;
				tM.anchor = TextAnchor.MiddleCenter;
				tM.alignment = TextAlignment.Center;
				tM.characterSize = 0.45f;
				BonusText.transform.localPosition = new Vector3 (-4f, 6.5f, 144f);
				BonusText.active = true;

				GoTween p = new GoTween (BonusText.transform, 0.5f, new GoTweenConfig ().localPosition (new Vector3 (0f, 6.5f, 26f)));
				p.easeType = GoEaseType.ElasticOut;

				GoTween p2 = new GoTween (BonusText.transform, 0.2f, new GoTweenConfig ().localPosition (new Vector3 (13f, 6.5f, 26f)));
				p2.easeType = GoEaseType.SineIn;

				BonusText_Flow = new GoTweenFlow ();
				BonusText_Flow.insert (0.0f, p);
				BonusText_Flow.insert (1.5f, p2);
				BonusText_Flow.setOnCompleteHandler (delegate(AbstractGoTween c) {
						BonusText.active = false;
				});
				BonusText_Flow.play ();
		}
		
		/// <summary>
		/// In race mode, fewer seconds means more medals. With thresholds 60, 90 and 120, a time of
		/// 75 s is under y but not under x, giving 2, and 120 s or more gives 0. In other modes,
		/// each threshold reached raises the count; with 20, 40 and 60, a DNA of 55 gives 2. Race
		/// mode needs levelTime to be set.
		/// </summary>
		public int checkMedalLevel ()
		{
				int medal = 0;
				if (gameType == gameTypes.race) {
						if (levelTime.getTotalInSeconds () < medalPoints.x) {
								return 3;
						} else if (levelTime.getTotalInSeconds () < medalPoints.y) {
								return 2;
						} else if (levelTime.getTotalInSeconds () < medalPoints.z) {
								return 1;
						} else {
								return 0;
						}
				} else {
						if (carScript.getDNA () >= medalPoints.x) {
								medal = 1;
						}
						if (carScript.getDNA () >= medalPoints.y) {
								medal = 2;
						}
						if (carScript.getDNA () >= medalPoints.z) {
								medal = 3;
						}						
				}
						
				return medal;
		}
		
		/// <summary>
		/// Uses the same DNA thresholds as checkMedalLevel and returns 20000, 50000 or 70000 for
		/// one, two or three medals, otherwise 0. Race times play no part.
		/// </summary>
		public int getMedalBonus ()
		{
				int bonus = 0;
				if (carScript.getDNA () >= medalPoints.x) {
						bonus = 20000;
				}
				if (carScript.getDNA () >= medalPoints.y) {
						bonus = 50000;
				}
				if (carScript.getDNA () >= medalPoints.z) {
						bonus = 70000;
				}
				
				return bonus;
		}
		
		void updateCarAmo ()
		{
					
		}
		
		void resetLevelValues ()
		{
				totalDNA = 0;
		}
		
		/// <summary>
		/// Copies the enemy list from the EditorLoop on MainLoop, or from the inherited enemyArray,
		/// into EnemyArr. Only outside the editor are the enemies reactivated. The ObjectPool is
		/// started afterwards in both cases.
		/// </summary>
		void loadEnemies ()
		{
				if (GameObject.FindGameObjectWithTag ("EditorLoop") != null) {
						EnemyArr = GameObject.Find ("MainLoop").GetComponent<EditorLoop> ().enemyArray.ToArray ();
						numberOfEnemies = EnemyArr.Length;
				} else {
						EnemyArr = enemyArray.ToArray ();
						numberOfEnemies = EnemyArr.Length;
						reactivateAllEnemies ();
				}
				setObjectPool ();
		}
		
		void setObjectPool ()
		{
				ObjectPool.instance._Start ();
		}

		/// <summary>
		/// In the editor, the inherited collectablesArray is replaced by the EditorLoop's list.
		/// Each collectible's _Start is then run, so every entry must carry a Collectible
		/// component.
		/// </summary>
		void loadCollectibles ()
		{
				if (GameObject.FindGameObjectWithTag ("EditorLoop") != null) {
						collectablesArray = GameObject.FindGameObjectWithTag ("EditorLoop").GetComponent<EditorLoop> ().collectablesArray;
						foreach (GameObject i in collectablesArray) {
								(i).GetComponent<Collectible> ()._Start ();
						}
				} else {
						foreach (GameObject i in collectablesArray) {
								(i).GetComponent<Collectible> ()._Start ();
						}
				}
		}

		/// <summary>
		/// Freezes time without showing the menu or touching sound. togglePause is the full pause
		/// path.
		/// </summary>
		public void pauseGame ()
		{
				Time.timeScale = 0;		
				isGamePaused = true;
		}
		
		public void resumeGame ()
		{
				Time.timeScale = 1;	
				isGamePaused = false;
		}
		
		/// <summary>
		/// Pausing opens the menu prefab, pauses the car sound, hides the HUD, resets the camera
		/// with shake -0.2 and sets timeScale 0. Resuming restores timeScale 1 and the HUD, reloads
		/// the music volume from preferences and pushes the SFX setting to the car and all three
		/// weapons. This is where slider changes made during the pause take effect.
		/// </summary>
		public void togglePause ()
		{
				isGamePaused = !isGamePaused;
				if (isGamePaused) {
						EnableInGameMenuHUD ();
						carScript.pauseCarSound ();		
						disableGameHUD ();
						cameraScript.shake_intensity = -0.2f;
						cameraScript.resetCamera ();
						Time.timeScale = 0;
				} else {
						cameraScript.shake_intensity = -0.2f;
						cameraScript.resetCamera ();
						Time.timeScale = 1;		
						enableGameHUD ();
						mainmusic_Source.volume = PlayerPrefs.GetInt ("music") * 0.01f;
						carScript.setSFXVolume ();
						TG.setSFXVolume ();
						MB.setSFXVolume ();
						FTB.setSFXVolume ();
						carScript.resumeCarSound ();
				}
				
		}

		/// <summary>
		/// Polled from Update on every frame before the phase checks. The pause button toggles the
		/// menu, and the restart button asks for a reset on the next Update. While paused, the menu
		/// buttons are looked up by name each frame. Quit and achievements leave for scene 1 with
		/// the screen preference set to levels or main. The sliders write the music and sfx
		/// preferences.
		/// </summary>
		public void GUI_Pause ()
		{

				if (pause_button.GetComponent<TouchButton> ().isReleased ()) {				
						togglePause ();
				}
				
				if (replay_button.GetComponent<TouchButton> ().isReleased ()) {				
						Dictionary<string, string> articleParams = new Dictionary<string, string> ();
						articleParams.Add ("Restart", "restarted");
						WSFlurryBinding.Instance.logEvent(regionName[PlayerPrefs.GetInt ("rgn")] + " " + PlayerPrefs.GetInt ("lvl"), articleParams, false);
						
						setReseting (true);
						return;
				}

				
				if (isGamePaused) {
						close = GameObject.Find ("inGame_close_HUD").gameObject;
						quit = GameObject.Find ("inGameMenu_quit_HUD-").gameObject;
						acheivement = GameObject.Find ("inGameMenu_acheivment_HUD-").gameObject;
						reset = GameObject.Find ("inGameMenu_restart_HUD-").gameObject;
						musicSlider = GameObject.Find ("inGameMenu_musicSlider").gameObject;
						sfxSlider = GameObject.Find ("inGameMenu_sfxSlider").gameObject;
						if (close.gameObject.GetComponent<TouchButton> ().isReleased ()) {								
								DisableInGameMenuHUD ();
						}
						if (quit.gameObject.GetComponent<TouchButton> ().isReleased ()) {
								
								Dictionary<string, string> articleParams = new Dictionary<string, string> ();
						articleParams.Add ("Quit", "exit level");
						WSFlurryBinding.Instance.logEvent(regionName[PlayerPrefs.GetInt ("rgn")] + " " + PlayerPrefs.GetInt ("lvl"), articleParams, false);
								
								// quitingGame stops Update before the scene changes. timeScale is
								// set back to 1 because it is global, and the 0 set by the pause
								// would otherwise carry into the next scene.
								quitingGame = true;
								Destroy (gameObject);
								Time.timeScale = 1;			
								PlayerPrefs.SetString ("screen", "levels");
								GoKitLite.instance.stopAllTweens (true);
								Application.LoadLevel (1);
								return;
						}
						
						if (acheivement.gameObject.GetComponent<TouchButton> ().isReleased ()) {																		
								PlayerPrefs.SetString ("screen", "main");
								GoKitLite.instance.stopAllTweens (true);
								Destroy (gameObject);
								Time.timeScale = 1;
								Dictionary<string, string> articleParams = new Dictionary<string, string> ();
						articleParams.Add ("Achievement", "achievement page");
						WSFlurryBinding.Instance.logEvent(regionName[PlayerPrefs.GetInt ("rgn")] + " " + PlayerPrefs.GetInt ("lvl"), articleParams, false);
								Application.LoadLevel (1);
		
								return;
						}
						
						if (reset.gameObject.GetComponent<TouchButton> ().isReleased ()) {				
								Dictionary<string, string> articleParams = new Dictionary<string, string> ();
						articleParams.Add ("Restart", "restarted");
						WSFlurryBinding.Instance.logEvent(regionName[PlayerPrefs.GetInt ("rgn")] + " " + PlayerPrefs.GetInt ("lvl"), articleParams, false);
								setReseting (true);
								return;
						}
						
						// The music volume changes at once. The SFX value is only stored here and
						// is applied when togglePause resumes the game.
						if (musicSlider.GetComponent<TouchButton> ().isPressed ()) {
								
								PlayerPrefs.SetInt ("music", musicSlider.GetComponent<slider> ().getPercentage ());
								mainmusic_Source.volume = PlayerPrefs.GetInt ("music") * 0.01f;
						}
						
						if (sfxSlider.GetComponent<TouchButton> ().isPressed ()) {
								PlayerPrefs.SetInt ("sfx", (sfxSlider.GetComponent<slider> ().getPercentage ()));
						}						
				} 

		}
		
		/// <summary>
		/// Spawns the game-over prefab for the current language under GUICamera and logs a loss
		/// event. The name InGameGameOver_HUD lets DisableInGameGameOver remove it, while Update
		/// finds its buttons by their own names. It does nothing while a reset is pending.
		/// </summary>
		public void enableInGameGameOver ()
		{
				if (reseting) {
						return;
				}
				GameObject gameOverScreen;
				
				if (isArabic ()) {
						gameOverScreen = (GameObject)Instantiate (Resources.Load ("Prefabs/GameOver_screen_ar"), new Vector3 (0f, 0f, 0f), Quaternion.identity);
				} else {
						gameOverScreen = (GameObject)Instantiate (Resources.Load ("Prefabs/GameOver_screen"), new Vector3 (0f, 0f, 0f), Quaternion.identity);
				}		
				gameOverScreen.name = "InGameGameOver_HUD";
				gameOverScreen.transform.parent = GameObject.Find ("GUICamera").transform;
				gameOverScreen.transform.localPosition = new Vector3 (0f, 0f, 4f);
				gameOverScreen.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));
				
				Dictionary<string, string> articleParams = new Dictionary<string, string> ();
						articleParams.Add ("Lost", "bang");
						WSFlurryBinding.Instance.logEvent(regionName[PlayerPrefs.GetInt ("rgn")] + " " + PlayerPrefs.GetInt ("lvl"), articleParams, false);
		}
		
		/// <summary>
		/// Removes the game-over screen by its fixed name before a restart.
		/// </summary>
		public void DisableInGameGameOver ()
		{
				GameObject gameOverScreen = GameObject.Find ("InGameGameOver_HUD").gameObject;
				if (gameOverScreen != null) {
						Destroy (gameOverScreen);
				}
		}

		/// <summary>
		/// Spawns the pause menu under GUICamera 4 units in front of it, named InGameMenu_HUD, and
		/// sets both sliders from the music and sfx preferences.
		/// </summary>
		public void EnableInGameMenuHUD ()
		{
				
				GameObject inGameMenu;
				if (isArabic ()) {
						inGameMenu = (GameObject)Instantiate (Resources.Load ("Prefabs/inGameMenu-ar"), new Vector3 (0f, 0f, 0f), Quaternion.identity);
				} else {
						inGameMenu = (GameObject)Instantiate (Resources.Load ("Prefabs/inGameMenu"), new Vector3 (0f, 0f, 0f), Quaternion.identity);
				}	
				inGameMenu.name = "InGameMenu_HUD";
				inGameMenu.transform.parent = GameObject.Find ("GUICamera").transform;
				inGameMenu.transform.localPosition = new Vector3 (0f, 0f, 4f);
				inGameMenu.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));
				GameObject.Find ("inGameMenu_musicSlider").GetComponent<slider> ().setPercentage (PlayerPrefs.GetInt ("music"));
				GameObject.Find ("inGameMenu_sfxSlider").GetComponent<slider> ().setPercentage (PlayerPrefs.GetInt ("sfx"));
		}
		
		/// <summary>
		/// Destroys the menu and calls togglePause, which resumes the game, so closing the menu and
		/// unpausing always happen together.
		/// </summary>
		public void DisableInGameMenuHUD ()
		{
				GameObject inGameMenu = GameObject.Find ("InGameMenu_HUD").gameObject;
				if (inGameMenu != null) {
						Destroy (inGameMenu);
						togglePause ();
				}
		}

		
		/// <summary>
		/// Per-frame HUD refresh, used both in normal play and during the start phase.
		/// </summary>
		public void GUI_Update ()
		{
				updateHealth ();
				updateDNA ();
				// totalDNA is forced to 1 so that later calls to updateDNA divide by a nonzero
				// total when the third threshold is 0.
				if (totalDNA == 0) {
						totalDNA = 1;
				}
				
				updateWeaponsHUD ();
		}

		private void selectMGGUI ()
		{
				mg_button_Sel.renderer.enabled = true;
				mg_bigText.renderer.enabled = true;
				mg_title.renderer.enabled = true;
				mg_smallText.renderer.enabled = false;
				
				tg_button_Sel.renderer.enabled = false;
				tg_bigText.renderer.enabled = false;
				tg_title.renderer.enabled = false;
				tg_smallText.renderer.enabled = true;
				
				rl_button_Sel.renderer.enabled = false;
				rl_title.renderer.enabled = false;
				rl_bigText.renderer.enabled = false;
				rl_smallText.renderer.enabled = true;
		}
		
		private void selectMissileGUI ()
		{
				rl_button_Sel.renderer.enabled = true;
				rl_bigText.renderer.enabled = true;
				rl_title.renderer.enabled = true;
				rl_smallText.renderer.enabled = false;
				
				tg_button_Sel.renderer.enabled = false;
				tg_bigText.renderer.enabled = false;
				tg_smallText.renderer.enabled = true;
				tg_title.renderer.enabled = false;
				
				mg_button_Sel.renderer.enabled = false;
				mg_bigText.renderer.enabled = false;
				mg_smallText.renderer.enabled = true;
				mg_title.renderer.enabled = false;
		}
		
		private void selectTeslaGUI ()
		{
				tg_button_Sel.renderer.enabled = true;
				tg_bigText.renderer.enabled = true;
				tg_smallText.renderer.enabled = false;
				tg_title.renderer.enabled = true;
				
				rl_button_Sel.renderer.enabled = false;
				rl_bigText.renderer.enabled = false;
				rl_smallText.renderer.enabled = true;
				rl_title.renderer.enabled = false;
				
				mg_button_Sel.renderer.enabled = false;
				mg_bigText.renderer.enabled = false;
				mg_smallText.renderer.enabled = true;
				mg_title.renderer.enabled = false;
		}
		
		/// <summary>
		/// Health is drawn as a percentage; for example, 45 scales the repair mask to 0.45 in y.
		/// Below 30, the broken-glass overlay shows.
		/// </summary>
		private void updateHealth ()
		{
				HUD_hb.localScale = new Vector3 (1, 0.01f * carScript.getHealth (), 1);
				
				if (carScript.getHealth () < 30) {
						brokenGlass.renderer.enabled = true;
				} else {
						brokenGlass.renderer.enabled = false;
				}
		}
		
		private void updateBoost ()
		{
				
		}
		
		/// <summary>
		/// Fills the top bar. In race mode it drains as time passes, in three 33-point bands
		/// between the medal times. In other modes it shows collected DNA as a share of totalDNA.
		/// </summary>
		private void updateDNA ()
		{
				if (gameType == gameTypes.race) {
						float barPercent = 0;
						float subT = 0;
						if (levelTime != null) {
								// With thresholds 60, 90 and 120: 30 s gives 66 + 30*33/60 = 82.5,
								// 75 s gives 33 + 15*33/30 = 49.5, 100 s gives 20*33/30 = 22, and
								// anything past 120 s gives 0.
								if (levelTime.getTotalInSeconds () <= medalPoints.x) {
										barPercent = 66 + ((medalPoints.x - levelTime.getTotalInSeconds ()) * 33 / medalPoints.x);				
								} else if (levelTime.getTotalInSeconds () <= medalPoints.y) {
										barPercent = 33 + ((medalPoints.y - levelTime.getTotalInSeconds ()) * 33 / (medalPoints.y - medalPoints.x));
								} else if (levelTime.getTotalInSeconds () <= medalPoints.z) {
										barPercent = ((medalPoints.z - levelTime.getTotalInSeconds ()) * 33 / (medalPoints.z - medalPoints.y));
								}
						}
						
						// During the start phase, the race bar is full with the third medal lit,
						// while the DNA bar is empty with no medal.
						if (tiltHelpScreen) {
								barPercent = 100;
								updateMedalHUD (3);
						}
						
						if (barPercent < 0) {
								barPercent = 0;
						}
						
						HUD_dna.GetComponent<SpriteOffset> ().setSlice (barPercent * 0.01f);
				} else {
						// This is integer division: DNA 25 with totalDNA 60 gives 2500 / 60 = 41,
						// so the bar is set to 0.41.
						float barPercent = (carScript.getDNA () * 100) / totalDNA;			
						if (tiltHelpScreen) {
								barPercent = 0;
								updateMedalHUD (0);
						}

						if (previousDNA != barPercent) {
								previousDNA = barPercent;
								HUD_dna.GetComponent<SpriteOffset> ().setSlice (barPercent * 0.01f);
						}
				}
		}
		
		/// <summary>
		/// Only switches medals on. The medal switch in Update is what turns them off.
		/// </summary>
		private void updateMedalHUD (int n)
		{
				if (n >= 1) {			
						medal1.renderer.enabled = true;
				}
				
				if (n >= 2) {			
						medal2.renderer.enabled = true;
				}
				
				if (n >= 3) {			
						medal3.renderer.enabled = true;
				}
		}
				
		private void enableMGHUD ()
		{
				
		}
		
		private void enableMissileHUD ()
		{
				
		}
		
		private void enableTeslaHUD ()
		{
				
		}
		
		private void enableTutorialCar ()
		{
				tutorialBlock = false;
				carScript.frontWheel_L.brakeTorque = 0;
				carScript.frontWheel_R.brakeTorque = 0;
		}
		
		private void disableTutorialCar ()
		{
				carScript.setBoost (false);
				tutorialBlock = true;
				carScript.frontWheel_L.brakeTorque = 1700;
				carScript.frontWheel_R.brakeTorque = 1700;
				carScript.backWheel_L.brakeTorque = 800;		
				carScript.backWheel_R.brakeTorque = 800;
				carScript.frontWheel_L.motorTorque = 0;
				carScript.frontWheel_R.motorTorque = 0;
		}
		
		/// <summary>
		/// Called every frame once the level is done. Tutorial levels fade black_img to full alpha
		/// over 1 s, then destroy this loop and load the Storyboard01 scene; the fadeFlow check
		/// stops a second fade from starting. Otherwise, the first call builds the result screen
		/// and every later call only polls its restart, upgrade and quit buttons.
		/// </summary>
		private void showStatScreen ()
		{
				if (tutorialLevel && !tutorialEnd) {
						if (fadeFlow != null)
								return;
						fadeFlow = new GoTweenFlow ();
						fadeFlow.autoRemoveOnComplete = true;
						BlackFadeIn = new GoTween (black_img.transform, 1f, new GoTweenConfig ().materialColor (new Color (0, 0, 0, 1f), GoMaterialColorType.Color, false), null);
						fadeFlow.insert (0, BlackFadeIn);
						fadeFlow.play ();
						
						fadeFlow.setOnCompleteHandler (delegate(AbstractGoTween c) {
								tutorialEnd = true;
								if (gameObject) {
									Destroy (gameObject);
								}
								
								Application.LoadLevel ("Storyboard01");								
						});
						
				} else {						
						if (statScreen != null) {
								// Restart returns the result screen to the pool, logs the event
								// and resets in place through resetGame.
								if (statScreen.GetComponent<resultPage> ().resetButton.isReleased ()) {
									ObjectPool.instance.PoolObject (statScreen);

									Dictionary<string, string> articleParams = new Dictionary<string, string> ();
									articleParams.Add ("Restart", "restarted");
									WSFlurryBinding.Instance.logEvent(regionName[PlayerPrefs.GetInt ("rgn")] + " " + PlayerPrefs.GetInt ("lvl"), articleParams, false);
									resetGame ();
								}
								
								if (statScreen.GetComponent<resultPage> ().upgradeButton.isReleased ()) {
									Dictionary<string, string> articleParams = new Dictionary<string, string> ();
									articleParams.Add ("Upgrade", "upgrade page");
									WSFlurryBinding.Instance.logEvent(regionName[PlayerPrefs.GetInt ("rgn")] + " " + PlayerPrefs.GetInt ("lvl"), articleParams, false);
									Destroy (gameObject);

									PlayerPrefs.SetString ("screen", "upgrades");			
									GoKitLite.instance.stopAllTweens (true);			
									Application.LoadLevel (1);		
					                   
								}
								
								if (statScreen.GetComponent<resultPage> ().quitButton.isReleased ()) {
									Dictionary<string, string> articleParams = new Dictionary<string, string> ();
									articleParams.Add ("Quit", "exit level");
									WSFlurryBinding.Instance.logEvent(regionName[PlayerPrefs.GetInt ("rgn")] + " " + PlayerPrefs.GetInt ("lvl"), articleParams, false);

									Destroy (gameObject);
									
									PlayerPrefs.SetString ("screen", "levels");			
									GoKitLite.instance.stopAllTweens (true);			
									Application.LoadLevel (1);		
								}			
								return;
						}

						// ======== ADS ========
						InMobiAndroid.showAction (adShowPlacementId);

						// HUD and enemies are stopped before the result screen is shown.
						disableGameHUD ();
						stopEnemies ();
						if (isArabic ()) {
								statScreen = (GameObject)Instantiate (Resources.Load ("Prefabs/StatScreen-Ar"), Vector3.zero, Quaternion.identity);
						} else {
								// English result screens come from the ObjectPool; Arabic ones are
								// instantiated from a prefab.
								statScreen = ObjectPool.instance.GetObjectForType ("StatScreen", false);
						}
						
						statScreen.name = "StatScreen";
						statScreen.transform.parent = GameObject.Find ("GUICamera").transform;
						statScreen.transform.localPosition = new Vector3 (0f, 0f, 4f);


						// Finishing the level after both swipes marks the mushroom guide as done.
						if (mushroomTutorial && swipeUp && swipeDown) {
								PlayerPrefs.SetInt ("gameGuide03", 1);							
						}

						int bonusDNA = 0;
						
						// bonusDNA is the DNA above the highest threshold reached. For example,
						// with 20, 40 and 60, DNA 55 reaches medal 2 and gives 55 - 40 = 15.
						if (checkMedalLevel () == 1) {
								bonusDNA = carScript.getDNA () - (int)medalPoints.x;		
						} else if (checkMedalLevel () == 2) {
								bonusDNA = carScript.getDNA () - (int)medalPoints.y;		
						} else if (checkMedalLevel () == 3) {
								bonusDNA = carScript.getDNA () - (int)medalPoints.z;		
						}
						
						bool forwardToNextLevel;

						// Only real levels offer moving on to the next level; in the editor this
						// is false.
						if (!GameObject.FindGameObjectWithTag ("EditorLoop")) {
								forwardToNextLevel = true;	
						} else {
								forwardToNextLevel = false;
						}
						
						string time3Star;
						string time2Star;
						string time1Star;
						
						// Race thresholds are formatted as minutes:seconds without the :00 ending
						// used on the start screen; for example, 95 gives 01:35.
						if (gameType == gameTypes.race) {
							time1Star = "0" + System.Math.Floor ((float)DNA1Star/60) + ":" + (DNA1Star - Mathf.Floor ((float)DNA1Star/60) * 60); 
							time2Star = "0" + System.Math.Floor ((float)DNA2Star/60) + ":" + (DNA2Star - Mathf.Floor ((float)DNA2Star/60) * 60); 
							time3Star = "0" + System.Math.Floor ((float)DNA3Star/60) + ":" + (DNA3Star - Mathf.Floor ((float)DNA3Star/60) * 60); 
						} else {
							time3Star = DNA3Star.ToString ();
							time2Star = DNA2Star.ToString ();
							time1Star = DNA1Star.ToString ();
						}
			
				// The funds value is three times bonusDNA plus the car's apta funds; for example,
				// bonusDNA 15 gives 45 plus those funds. The time text and total seconds are
				// passed when they exist, otherwise an empty string and 0.
				statScreen.GetComponent<resultPage> ().setResult (checkMedalLevel (), carScript.getDNA (), carScript.getTreePoints (), carScript.getStuntPoints (), 400, bonusDNA*3 + carScript.getAptaFunds (), carScript.getHealth (),
					time3Star,
					time2Star,
					time1Star,
					forwardToNextLevel, timeTextMesh != null ? timeTextMesh.text : string.Empty, levelTime != null ? levelTime.getTotalInSeconds () : 0);
				}
		}

		/// <summary>
		/// Lays the HUD out from the screen's width-to-height ratio. It sets the GUI camera's
		/// orthographic size, moves the bg object to a depth chosen for that ratio, places the
		/// corner anchors at the camera's edges and scales the broken-glass overlay.
		/// </summary>
		private void setHUDToAspectRatio ()
		{
				GameObject BottomLeft = GameObject.Find ("BottomLeft").gameObject;
				GameObject BottomMiddle = GameObject.Find ("BottomMiddle").gameObject;
				GameObject BottomRight = GameObject.Find ("BottomRight").gameObject;
				GameObject Right_HUD = GameObject.Find ("Right_HUD").gameObject;
				GameObject TopLeft = GameObject.Find ("TopLeft").gameObject;
				GameObject TopMiddle = GameObject.Find ("TopMiddle");
				GameObject TopRight = GameObject.Find ("TopRight");

				float height = Screen.height;
				float width = Screen.width;
				float aspectRatio = width / height;

				Transform bgObj = GameObject.Find ("bg").transform;
				// The default size is the screen height in pixels. The 4:3 branch and small 16:9
				// screens replace it below.
				GameObject.Find ("GUICamera").GetComponent<Camera> ().orthographicSize = height;
				
				// Set Layer Position
				if (aspectRatio < 1.4) {
						// Ratios below 1.4, for example 1024 by 768 at 1.33, use a fixed size of
						// 768 and return early. The anchors and the glass scale then keep whatever
						// values they already had.
						print ("Aspect Ratio 4:3");
						bgObj.position = new Vector3(bgObj.position.x, bgObj.position.y, 1111);
						GameObject.Find ("GUICamera").GetComponent<Camera> ().orthographicSize = 768;
						height = 768;
						return;							
				} else { 
					 if (aspectRatio < 1.6) {
							print ("Aspect Ratio 3:2");
							// Ratios from 1.4 to below 1.6, for example 960 by 640 at 1.5, move
							// the background to z 970. Ratios of 1.9 and above leave the
							// background where it is.
							bgObj.position = new Vector3(bgObj.position.x, bgObj.position.y, 970);
					} else if (aspectRatio < 1.9) {
							print ("Aspect Ratio 16:9");			
							bgObj.position = new Vector3(bgObj.position.x, bgObj.position.y, 745);
							// For example, 800 by 480 (ratio 1.67) gives a camera size of 624, and
							// the anchors use 1040 by 624.
							if (Screen.height <= 480) {
								GameObject.Find ("GUICamera").GetComponent<Camera> ().orthographicSize = Screen.height * 1.3f;
								height = Screen.height * 1.3f;
								width = Screen.width * 1.3f;
							}
					}
				}

				// Anchors sit at the camera's half-extents. For example, 1136 by 640 (ratio 1.775)
				// gives camera size 640 and puts TopRight at (1136, 640).
				TopMiddle.transform.localPosition = new Vector3 (0.0f, height, 0.0f); 
				TopRight.transform.localPosition = new Vector3 (width, height, 0.0f);
				TopLeft.transform.localPosition = new Vector3 (-width, height, 0.0f);
				BottomMiddle.transform.localPosition = new Vector3 (0.0f, -height, 0.0f);
				BottomRight.transform.localPosition = new Vector3 (width, -height, 0.0f);
				BottomLeft.transform.localPosition = new Vector3 (-width, -height, 0.0f);
				Right_HUD.transform.localPosition = new Vector3 (width, 0.0f, 0.0f);
				// For example, a ratio of 1.5 scales the overlay to (1.25, 1.128, 1).
				brokenGlass.transform.localScale = new Vector3 (aspectRatio / 1.2f, aspectRatio / 1.33f, 1);
				Debug.Log ("screen height is: " + Screen.height);
		}

		/// <summary>
		/// Runs one frame of the level in priority order: leaving the scene, a pending reset,
		/// rebuilding missing weapons, pause input, then exactly one of the end-of-level, start or
		/// countdown, and play phases.
		/// </summary>
		void Update ()
		{				
				if (quitingGame) {
						return;
				}

				// Moves the broken-glass overlay back to local (0, 0, 10) once its world x is
				// below -1, undoing the parking that _Start does.
				Vector3 brokenPos = brokenGlass.transform.position;
				if (brokenPos.x < -1.0f) {
						brokenGlass.transform.localPosition = new Vector3 (0, 0, 10);	
				}
				
				// A requested reset runs here and the frame ends. The camera is updated once so it
				// follows the new car straight away.
				if (reseting) {
						
						resetGame ();
						setReseting (false);
						cameraScript.updateCamera ();
						return;
				}
				
				if (resetingFromHUD) {
						resetingFromHUD = false;
						return;
				}
				
				// Unity's null check is also true for a destroyed component. When the turret
				// reference is gone, the weapons are looked up again, given EnemyArr and
				// restarted.
				if (TG == null) {
						
						setWeapons ();
						MB.setEnemies (EnemyArr);
						TG.setEnemies (EnemyArr);
						FTB.setEnemies (EnemyArr);
			
						TG._Start ();
						MB._Start ();
						FTB._Start ();
				}
				
				GUI_Pause ();
				
				
				// End of level. The first frame records the time and releases all four drive
				// buttons so that no input stays held.
				if (levelDone) {
						
					if (levelDoneTime == 0) {
						levelDoneTime = Time.time;
						accelerate_touch.resetButton();
						decelerate_touch.resetButton();
						rotateLeft_touch.resetButton();
						rotateRight_touch.resetButton();
					}

					// END-LEVEL zoom out cam
					if (cameraScript.zoomIn (-34)	|| Time.time - levelDoneTime > 3.0f) {
							// Reached once zoomIn(-34) returns true or 3 s have passed since
							// levelDoneTime. From then on, every frame calls showStatScreen and
							// keeps the car's x frozen with its sound paused.
							showStatScreen ();
							if (carScript != null) {
								carScript.rigidbody.constraints = RigidbodyConstraints.FreezePositionX;							
								carScript.pauseCarSound ();
							}

					}
						
						
				} else {
						// Start phase. The Next button hides the start screen, shows the HUD and
						// disables its own collider so it cannot be pressed again.
						if (tiltHelpScreen) {
								if (tutorialHelp_Next.GetComponent<TouchButton> ().isReleased ()) {
										disableStartScreen ();
										enableGameHUD ();
										tutorialHelp_Next.GetComponent<BoxCollider> ().enabled = false;									
										// First play ever: the guide preference is saved, the HUD
										// help is shown and, in race mode, the time text is shown
										// at 00:00:00 before the countdown.
										if (!PlayerPrefs.HasKey ("gameGuide01")) {
												PlayerPrefs.SetInt ("gameGuide01", 1);

												showHUDHelp ();

												if (gameType == gameTypes.race) {
														if (isArabic ()) {
																timeText = GameObject.Find ("time_txt_ar").gameObject;
														} else {
																timeText = GameObject.Find ("time_txt").gameObject;
														}
														
														timeText.GetComponent<MeshRenderer> ().enabled = true;
														timeTextMesh.text = "00:00:00";
														if (isArabic ()) {
																timeTextArabic._Start ();
														}
														if (HUD_belowTime) {
																HUD_belowTime.SetActive (true);
														}
												}
												
												// Pulses the accelerate button's alpha for up to
												// 9999 iterations: 2 s down, then 2 s back up.
												// Releasing the accelerate button below calls
												// complete on this flow.
												accT = new GoTweenFlow ();
												GoTween acc = new GoTween (accelerate_button, 2f, new GoTweenConfig ().materialColor (new Color (0, 0, 0, -1f), GoMaterialColorType.Color, true), null);
												GoTween acc2 = new GoTween (accelerate_button, 2f, new GoTweenConfig ().materialColor (new Color (0, 0, 0, 1f), GoMaterialColorType.Color, true), null);
												accT.autoRemoveOnComplete = true;
												accT.setIterations (9999);
												accT.insert (0f, acc);
												accT.insert (2f, acc2);
												accT.play ();
												Time.timeScale = 1;
												if (carScript != null) {													
													// Time runs while the help is up, and freezing x
													// keeps the car in place until the countdown starts.
													carScript.rigidbody.constraints = RigidbodyConstraints.FreezePositionX;
												}
												gameGuide01Help = true;
										} else {												
												// Returning players get the countdown at once. If
												// the car starts snapped to a chopper, the chopper's
												// descent runs instead, and the countdown starts
												// once the car leaves it.
												Time.timeScale = 1;
												
												if (!carScript.snap) {
													animateCountdownText (3);
												}
												else {
                                                    chopper.animateDown();													
												}

												if (carScript != null) {													
													carScript.rigidbody.constraints = RigidbodyConstraints.None;
												}				
										}
								}
								
								// Ends the first-play help: the help is hidden, the countdown
								// starts, the button pulse completes and the car is freed.
								if (gameGuide01Help && accelerate_touch.isReleased()) {

									hideHUDHelp ();
									Time.timeScale = 1;										
									animateCountdownText (3);
									if (accT != null) {
										accT.complete ();
									}
									
									if (carScript != null) {													
										carScript.rigidbody.constraints = RigidbodyConstraints.None;
									}	
									
									gameGuide01Help = false;
								}

								// Starts the countdown once the car is no longer snapped to the
								// chopper. chopper.exit makes sure this fires only once.
								if((chopper != null) && !carScript.snap && (!chopper.exit)) {
									animateCountdownText (3);
									chopper.exit = true;
								}							
								
								// During the start phase only the HUD, the car and the camera are
								// updated; enemies, input, medals and the timer wait, and the
								// overlay stays hidden.
								GUI_Update ();
								brokenGlass.renderer.enabled = false;
								carScript.carUpdate ();
								Globals.instance.cameraScript.updateCamera ();
								return;
						}
						

						// Normal play; nothing here runs while paused.
						if (!isGamePaused) {
								GUI_Update ();
								animateCollectibles ();
								cameraScript.updateCamera ();
								// Once the car reports reaching the end, all later play logic is
								// skipped each frame. levelDone is set as soon as the car also
								// reports the level done.
								if (carScript.getLevelEndedReached ()) {
										if (carScript.isLevelDone ()) {
												levelDone = true;	
										}
										
										return;
								}
								
								// While the car is dead, it keeps its explosion going each frame.
								if (carScript.isDead ()) {
									carScript.explodeCar();	
									// The game-over screen appears once, 2.5 s into the explosion;
									// the game HUD is hidden and the enemies are stopped.
									if (!isGameOver && carScript.getCarExplodeTime() > 2.5) {									
										enableInGameGameOver ();
										isGameOver = true;
										disableGameHUD ();								
										stopEnemies ();
									}									
									
									// From then on, the game-over buttons are found by name and
									// polled every frame. Quit and upgrades leave for scene 1 with
									// the screen preference set, and restart removes the screen
									// and asks for a reset.
									if (isGameOver) {
										InMobiAndroid.loadAction ("", adLoadPlacementId);
											quit = GameObject.Find ("GameOver_quit_HUD").gameObject;
											reset = GameObject.Find ("GameOver_restart_HUD").gameObject;
											GameObject upgrades = GameObject.Find ("GameOver_Upgrade_HUD").gameObject;
											
											if (quit.gameObject.GetComponent<TouchButton> ().isReleased ()) {										
												GoKitLite.instance.stopAllTweens (true);											
												quitingGame = true;
												Destroy (gameObject);
												Time.timeScale = 1;			
												PlayerPrefs.SetString ("screen", "levels");
												Application.LoadLevel (1);	
												return;
											}
											
											if (upgrades.gameObject.GetComponent<TouchButton> ().isReleased ()) {
												GoKitLite.instance.stopAllTweens (true);												
												PlayerPrefs.SetString ("screen", "upgrades");
												Destroy (gameObject);
												Application.LoadLevel (1);
												return;
											}												
											
											if (reset.gameObject.GetComponent<TouchButton> ().isReleased ()) {
												DisableInGameGameOver ();
												setReseting (true);
											}						
											return;
								    }
									
									return;
								}

								// Enemies act and pay out kills before the stunt bonus and the
								// driving input are applied.
								updateEnemyAI ();

								// Flip bonus: 1 gives 5 DNA and 5 stunt points, 2 gives 20 of
								// each, and 3 or more gives 50 of each, each with its own bonus
								// text.
								int BonusRotation = carScript.getBonusRotation ();
								
								if (BonusRotation > 0) {									
										if (BonusRotation == 1) {
												if (isArabic ()) {
														animateBonusText (6);
												} else {
														animateBonusText ("Awesome!");
												}
												carScript.addDNA (5);
												carScript.addStuntPoints (5);
										} else if (BonusRotation == 2) {
												if (isArabic ()) {
														animateBonusText (5);
												} else {
														animateBonusText ("2X Flip!");
												}
												carScript.addDNA (20);
												carScript.addStuntPoints (20);
										} else {
												if (isArabic ()) {
														animateBonusText (7);
												} else {
														animateBonusText ("Amazing!");
												}
												carScript.addDNA (50);
												carScript.addStuntPoints (50);
										}
								}
								
								carScript.updateRepair ();
								
								// Accelerate wins over decelerate and rotate right wins over
								// rotate left. A press released outside the button does not count.
								float direction_Straight = 0;
																					
								if (accelerate_touch.isPressed () && !accelerate_touch.isReleasedOutside ()) {
										direction_Straight = 1f;
								} else if (decelerate_touch.isPressed () && !decelerate_touch.isReleasedOutside ()) {
										direction_Straight = -1f;
								} 
								
								float direction_Rotate = 0;
								
								if (rotateRight_touch.isPressed () && !rotateRight_touch.isReleasedOutside ()) {
										direction_Rotate = 1.0f;
								} else if (rotateLeft_touch.isPressed () && !rotateLeft_touch.isReleasedOutside ()) {
										direction_Rotate = -1.0f;
								} 				
						
								// x carries the drive direction (1, 0 or -1) and y the rotation
								// direction (1, 0 or -1).
								carScript.iPhoneUserControls (new Vector2 (direction_Straight, direction_Rotate));		
								
								// Swipes are read only outside the tutorial. A swipe up always
								// tilts the car left and a swipe down always tilts it right, and
								// the guide steps ride on top of that.
								if (!tutorialLevel) {
										string myResultStr = touchManager._Update ();
										if (myResultStr != null) {
												switch (myResultStr) {
												case "":
														
														break;
												case "swipeup":							
														// The swipe-up step counts only once the car is near
														// the obstacle and before any earlier swipe up. It
														// praises the player, updates the hints and starts
														// the downward arrow animation.
														if (mushroomTutorial && mushroomClose && !(swipeUp)) {
																if (isArabic ()) {
																		animateBonusText (8);
																} else {
																		animateBonusText ("WELL DONE!");
																}
														
																swipeUp = true;
																
																if (isArabic ()) {
																		for (int i=0; i<HUD_swipe.Length; i++) {
																				// Arabic hints: after a swipe up, the hint with id 2
																				// is hidden and the one with id 3 is shown. English
																				// instead rewrites the text of the hint with id 1.
																				switch (HUD_swipe [i].GetComponent<SpecialID> ().id) {
																				case 0:
																						break;
																				case 1:							
																						break;
																				case 2:							
																						HUD_swipe [i].renderer.enabled = false;
																						break;
																				case 3:							
																						HUD_swipe [i].renderer.enabled = true;
																						break;
																				}
																		}
																} else {
																		for (int i=0; i<HUD_swipe.Length; i++) {
																				switch (HUD_swipe [i].GetComponent<SpecialID> ().id) {
																				case 0:
																						break;
																				case 1:							
																						HUD_swipe [i].GetComponent<TextMesh> ().text = " Swipe Down To Return";	
																						break;
																				case 2:							
																						break;
																				case 3:							
																						break;
																				}
																		}
																}
																swipeDownAnim ();															
														}
												
														carScript.tiltLeft ();
														break;
												
												case "swipedown":							
														// The swipe-down step counts only after the swipe
														// up. It stops the arrow flow and hides every swipe
														// hint.
														if (mushroomTutorial && !swipeDown && swipeUp) {
																if (isArabic ()) {
																		animateBonusText (8);
																} else {
	
																		animateBonusText ("GREAT!");
																}
														
																swipeDown = true;
																Mushroom_Flow.destroy ();
																
																for (int i=0; i<HUD_swipe.Length; i++) {
																		HUD_swipe [i].renderer.enabled = false;
																}
														}
												
														carScript.tiltRight ();
														break;
												}
										}
								}
								
								// Shows lit or unlit art for each medal according to the current
								// medal count.
								int medalLevel = checkMedalLevel ();
								switch (medalLevel) {
								case 0:
										medal1.renderer.enabled = false;
										medal2.renderer.enabled = false;
										medal3.renderer.enabled = false;								
										medal1_off.renderer.enabled = true;
										medal2_off.renderer.enabled = true;
										medal3_off.renderer.enabled = true;
										break;
								case 1:
										medal1.renderer.enabled = true;
										medal2.renderer.enabled = false;
										medal3.renderer.enabled = false;
										medal1_off.renderer.enabled = false;
										medal2_off.renderer.enabled = true;
										medal3_off.renderer.enabled = true;
										break;
								case 2:
										medal1.renderer.enabled = true;
										medal2.renderer.enabled = true;
										medal3.renderer.enabled = false;
										medal1_off.renderer.enabled = false;
										medal2_off.renderer.enabled = false;
										medal3_off.renderer.enabled = true;
										break;
								case 3:
										medal1.renderer.enabled = true;
										medal2.renderer.enabled = true;
										medal3.renderer.enabled = true;
										medal1_off.renderer.enabled = false;
										medal2_off.renderer.enabled = false;
										medal3_off.renderer.enabled = false;
										break;
								}
								
								// When the medal count rises, the newly reached medal pulses to
								// scale 2 over 0.2 s and back to 1 in 0.1 s. checkMedalLevel is
								// recomputed for each comparison.
								if (checkMedalLevel () > previousMedalLevel) {
										GameObject reachedMedal = null;
										
										if (checkMedalLevel () == 1) {
												reachedMedal = medal1;
										} else if (checkMedalLevel () == 2) {
												reachedMedal = medal2;
										} else if (checkMedalLevel () == 3) {
												reachedMedal = medal3;
										}
										
										GoTween p = new GoTween (reachedMedal.transform, 0.2f, new GoTweenConfig ().scale (new Vector3 (2f, 2f, 1f)));
										p.easeType = GoEaseType.ElasticOut;
							
										GoTween p2 = new GoTween (reachedMedal.transform, 0.1f, new GoTweenConfig ().scale (new Vector3 (1f, 1f, 1f)));
										p2.easeType = GoEaseType.SineIn;
							
										GoTweenFlow medalGoTween = new GoTweenFlow ();
										medalGoTween.insert (0.0f, p);
										medalGoTween.insert (0.2f, p2);
										medalGoTween.play ();
								}
								
								previousMedalLevel = checkMedalLevel ();
								
								TargetLock_Animation._Update ();
								
								// Only the selected weapon fires. The turret always gets an
								// update, with true only for weapon 0. The tesla is cancelled
								// while the machine gun or missile is selected, and the missile
								// base only updates when it is selected.
								switch (carScript.getCurrentWeapon ()) {
								case -1:
										TG._Update (false);
										FTB._Update (false);
										break;
								case 0:
										TG._Update (true);
										FTB.cancelTesla ();
										break;
								case 1:
										TG._Update (false);
										FTB.cancelTesla ();
										MB._Update ();
										break;
								case 2:
										TG._Update (false);
										FTB._Update ();
										break;
								}
								
								// The race timer advances and is shown as two-digit minutes,
								// seconds and hundredths; for example, 1, 5 and 7 give 01:05:07.
								if (gameType == gameTypes.race) {
										levelTime._Update ();
										float minutes = Mathf.Floor (levelTime.getMinutes ());
										float seconds = Mathf.Floor (levelTime.getSeconds ());
										float fractions = Mathf.Floor (levelTime.getFractions ());
										
										string minStr = string.Empty;
										if (minutes < 10) {
												minStr = "0" + minutes.ToString ();
										} else {
												minStr = minutes.ToString ();
										}
										
										string secondsStr = string.Empty;
										if (seconds < 10) {
												secondsStr = "0" + seconds.ToString ();
										} else {
												secondsStr = seconds.ToString ();
										}
				
										string fractionsStr = string.Empty;
										if (fractions < 10) {
												fractionsStr = "0" + fractions.ToString ();
										} else {
												fractionsStr = fractions.ToString ();
										}
						
										timeTextMesh.text = minStr + ":" + secondsStr + ":" + fractionsStr;
										
										if (isArabic ()) {
											timeTextArabic._Start ();
										}
								} else if (gameType == gameTypes.stunt) {
									// Stunt mode adds 50 more DNA per flip on top of the flip
									// bonus above; for example, a double flip gives 20 + 100 = 120
									// DNA.
									carScript.addDNA (BonusRotation * 50);
								}
								
								//return boundries check
								if (carScript.transform.position.y < cameraScript.minY && !carScript.snap) {
										// Below the camera's lowest y, a car not snapped to a
										// chopper takes 50 damage on every frame it stays there.
										carScript.damageCar (50);
								}
						
								// Until the car is close to an obstacle, every active enemy is
								// checked for an ObstacleEnemy within 100 units on x. The first
								// match shows the swipe-up hints and starts the arrow animation.
								if (mushroomTutorial && !(mushroomClose)) {
										for (int i=0; i<numberOfEnemies; i++) {
												if (EnemyArr [i] != null && EnemyArr [i].active) {
													ObstacleEnemy OE = EnemyArr [i].GetComponent<ObstacleEnemy> ();																						
														if (OE != null) {
																// The break below only leaves the inner check.
																// mushroomClose then stops this search on later
																// frames.
																if (Mathf.Abs (carScript.transform.position.x - OE.transform.position.x) < 100) {
																		mushroomClose = true;
																		
																		if (isArabic ()) {
																				for (int j=0; j<HUD_swipe.Length; j++) {
																						switch (HUD_swipe [j].GetComponent<SpecialID> ().id) {
																						case 0:
																								HUD_swipe [j].renderer.enabled = true;
																								break;
																						case 1:							
																								break;
																						case 2:							
																								HUD_swipe [j].renderer.enabled = true;
																								break;
																						case 3:							
																								break;
																						}
																				}
																		} else {
																				for (int j=0; j<HUD_swipe.Length; j++) {
																						switch (HUD_swipe [j].GetComponent<SpecialID> ().id) {
																						case 0:
																								HUD_swipe [j].renderer.enabled = true;
																								break;
																						case 1:							
																								HUD_swipe [j].renderer.enabled = true;
																								break;
																						case 2:							
																								break;
																						case 3:							
																								break;
																						}
																				}
																		}

				
																		animateMushroomArrowHelp ();
																		break;
																}
														}								
												}
										}
								}
						}
				}
		}

		/// <summary>
		/// Animates the hint with SpecialID id 0, falling back to the first hint if none has that
		/// id. It moves to y 780 in 0.2 s, then up to y 2200 in 0.4 s while its alpha fades by 1
		/// over 0.6 s, for 900 iterations.
		/// </summary>
		private void animateMushroomArrowHelp ()
		{
				Mushroom_Flow = new GoTweenFlow ();				
				Transform swipeArrow = HUD_swipe [0].transform;

				for (int i=0; i<HUD_swipe.Length; i++) {
						if (HUD_swipe [i].GetComponent<SpecialID> ().id == 0) {
								swipeArrow = HUD_swipe [i].transform;	
						}
				}

				GoTween p = new GoTween (swipeArrow, 0.2f, new GoTweenConfig ().localPosition (new Vector3 (2.2f, 780f, 2f)));
				GoTween p2 = new GoTween (swipeArrow, 0.4f, new GoTweenConfig ().localPosition (new Vector3 (2.2f, 2200f, 2)));
				GoTween fade = new GoTween (swipeArrow, 0.6f, new GoTweenConfig ().materialColor (new Color (0, 0, 0, -1f), GoMaterialColorType.Color, true));
				p.easeType = GoEaseType.ElasticOut;						
				Mushroom_Flow.setIterations (900);
				Mushroom_Flow.insert (0.0f, p);
				Mushroom_Flow.insert (0.0f, fade);
				Mushroom_Flow.insert (0.2f, p2);
				Mushroom_Flow.play ();
		}


		/// <summary>
		/// Replaces the upward arrow flow with a downward one on the same hint. Its colour and full
		/// alpha are restored and it is rotated to 270 degrees, then it moves to y 1200 and back
		/// down to y 0 while fading, for 900 iterations.
		/// </summary>
		private void swipeDownAnim ()
		{						
				Mushroom_Flow.destroy ();
				Mushroom_Flow = new GoTweenFlow ();				
				Transform swipeArrow = HUD_swipe [0].transform;

				for (int i=0; i<HUD_swipe.Length; i++) {
						if (HUD_swipe [i].GetComponent<SpecialID> ().id == 0) {
								swipeArrow = HUD_swipe [i].transform;	
						}
				}

				swipeArrow.renderer.material.color = new Color (1f, 1f, 1f, 1f);					
				swipeArrow.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 270f));

				GoTween p = new GoTween (swipeArrow, 0.2f, new GoTweenConfig ().localPosition (new Vector3 (2.2f, 1200f, 2f)));
				GoTween p2 = new GoTween (swipeArrow, 0.4f, new GoTweenConfig ().localPosition (new Vector3 (2.2f, 0f, 2)));				
				GoTween fade = new GoTween (swipeArrow, 0.6f, new GoTweenConfig ().materialColor (new Color (0, 0, 0, -1f), GoMaterialColorType.Color, true));
				p.easeType = GoEaseType.ElasticOut;
				p2.easeType = GoEaseType.SineIn;
				Mushroom_Flow.setIterations (900);
				Mushroom_Flow.insert (0.0f, p);
				Mushroom_Flow.insert (0.0f, fade);
				Mushroom_Flow.insert (0.2f, p2);
				Mushroom_Flow.play ();
		}
		
		/// <summary>
		/// Calls stop on each known enemy component of every active enemy. Inactive and null
		/// entries are left alone.
		/// </summary>
		private void stopEnemies ()
		{
				for (int i=0; i<numberOfEnemies; i++) {
						if (EnemyArr [i] != null && EnemyArr [i].active) {
						CactusEnemy CActual = EnemyArr [i].GetComponent<CactusEnemy> ();
								if (CActual != null) {
										CActual.stop ()
										;
								}
								Cactus02Enemy CA1 = EnemyArr [i].GetComponent<Cactus02Enemy> ();
								if (CA1 != null) {
										CA1.stop ()
										;
								}
								DrillerEnemy DrAct = EnemyArr [i].GetComponent<DrillerEnemy> ();
								if (DrAct != null) {
										DrAct.stop ()
										;
								}
								DaboraEnemy DabAct = EnemyArr [i].GetComponent<DaboraEnemy> ();
								if (DabAct != null) {
										DabAct.stop ()
										;
								}
								ZombieBirdEnemy ZombieActual = EnemyArr [i].GetComponent<ZombieBirdEnemy> ();
								if (ZombieActual != null) {
										ZombieActual.stop ()
										;
								}
								BladeEnemy BladeAct = EnemyArr [i].GetComponent<BladeEnemy> ();
								if (BladeAct != null) {
										BladeAct.stop ()
										;
								}
								DandelionEnemy DandAct = EnemyArr [i].GetComponent<DandelionEnemy> ();
								if (DandAct != null) {
										DandAct.stop ()
										;
								}
						}
				}
		}
		
		
		
		
		/// <summary>
		/// Ticks only the enemy types that belong to the current region. Region 0 uses cactus and
		/// blade; region 1 adds zombie bird, dandelion and driller; region 2 uses the second
		/// cactus, dabora, zombie bird and dandelion; region 3 uses those same four. Any other
		/// region ticks none of them, but deaths are still paid out below.
		/// </summary>
		private void updateEnemyAI ()
		{
				for (int i=0; i<numberOfEnemies; i++) {
						if (EnemyArr [i] != null && EnemyArr [i].activeSelf) {
								if (currentRegion == 0) {
										CactusEnemy CActual = EnemyArr [i].GetComponent<CactusEnemy> ();
										if (CActual != null) {
												CActual._Update ();
										}
										BladeEnemy BladeAct = EnemyArr [i].GetComponent<BladeEnemy> ();
										if (BladeAct != null) {
												BladeAct._Update ();
										}
								} else if (currentRegion == 1) {
										CactusEnemy CActual = EnemyArr [i].GetComponent<CactusEnemy> ();
										if (CActual != null) {
												CActual._Update ();
										}
										BladeEnemy BladeAct = EnemyArr [i].GetComponent<BladeEnemy> ();
										if (BladeAct != null) {
												BladeAct._Update ();
										}
										ZombieBirdEnemy ZombieActual = EnemyArr [i].GetComponent<ZombieBirdEnemy> ();
										if (ZombieActual != null) {
												ZombieActual._Update ();
										}
										DandelionEnemy DandAct = EnemyArr [i].GetComponent<DandelionEnemy> ();
										if (DandAct != null) {
												DandAct._Update ();
										}
										DrillerEnemy DrAct = EnemyArr [i].GetComponent<DrillerEnemy> ();
										if (DrAct != null) {
												DrAct._Update ()
												;
										}						
								} else if (currentRegion == 2) {
										Cactus02Enemy CA1 = EnemyArr [i].GetComponent<Cactus02Enemy> ();
										if (CA1 != null) {
												CA1._Update ();
										}
										DaboraEnemy DabAct = EnemyArr [i].GetComponent<DaboraEnemy> ();
										if (DabAct != null) {
												DabAct._Update ();
										}
										ZombieBirdEnemy ZombieActual = EnemyArr [i].GetComponent<ZombieBirdEnemy> ();
										if (ZombieActual != null) {
												ZombieActual._Update ();
										}
										DandelionEnemy DandAct = EnemyArr [i].GetComponent<DandelionEnemy> ();
										if (DandAct != null) {
												DandAct._Update ();
										}
								} else if (currentRegion == 3) {
										DandelionEnemy DandAct = EnemyArr [i].GetComponent<DandelionEnemy> ();
										if (DandAct != null) {
												DandAct._Update ();
										}
										ZombieBirdEnemy ZombieActual = EnemyArr [i].GetComponent<ZombieBirdEnemy> ();
										if (ZombieActual != null) {
												ZombieActual._Update ();
										}
										DaboraEnemy DabAct = EnemyArr [i].GetComponent<DaboraEnemy> ();
										if (DabAct != null) {
												DabAct._Update ();
										}
										Cactus02Enemy CA1 = EnemyArr [i].GetComponent<Cactus02Enemy> ();
										if (CA1 != null) {
												CA1._Update ();
										}
								}
			
								// When a non-obstacle enemy's death animation is done, its kill
								// score is added as DNA and the enemy is removed, so each kill
								// pays out once.
								Enemy EnemyActual = EnemyArr [i].GetComponent<Enemy> ();
								if (EnemyActual.isDieAnimationDone () && EnemyArr [i].GetComponent<ObstacleEnemy> () == null) {
										carScript.addDNA (EnemyActual.getKillScore ());
										
										if (gameType == gameTypes.race) {
												// For example, a kill score of 50 adds 5 seconds to
												// the race timer.
												bonusTime = (EnemyActual.getKillScore () * 0.1f);
												levelTime.addTime (bonusTime);
										}
															
										EnemyActual.removeEnemy ();
								}
						}
				}
		}
		
		/// <summary>
		/// Car physics run here only while the game is neither paused nor resetting.
		/// </summary>
		void FixedUpdate ()
		{
				if (!isGamePaused && !reseting) {
						carScript.updateCarWheels ();
						carScript.carUpdate ();
				}
		}
		
		public int getTreesCollected ()
		{
				return 1;
		}
		
		public int getStuntPoints ()
		{
				return 1;
		}
		
		public int getLevelFinished ()
		{
				return 1;
		}
		
		public int getBonus ()
		{
				return 10000;
		}

		/// <summary>
		/// Closes the analytics session when the application quits.
		/// </summary>
		private void OnApplicationQuit ()
		{
				WSFlurryBinding.Instance.EndSession ();
		}

		/// <summary>
		/// Unity calls this when the app is paused and again when it comes back. The game must be
		/// running, past the start screen, not finished, and the car alive; after the first call
		/// isGamePaused is set, so only that call opens the menu.
		/// </summary>
		private void OnApplicationPause ()
		{
				if (!isGamePaused && (!isStartScreenEnabled) && (!levelDone) && !carScript.isDead()) {
						togglePause ();
				} else {
				}
		}
		
		
		/// <summary>
		/// Adds seconds to the race timer; it does nothing before the timer exists.
		/// </summary>
		public void addDNATime (float t)
		{
				if (levelTime != null)
						levelTime.addTime (t);
		}
		
}
