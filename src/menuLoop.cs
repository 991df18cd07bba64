/*
 * Drives the game's menu scene. Start sets up audio and fade tweens, then reads the saved "screen"
 * key to open the main, region, level or upgrades screen. The undoPool stack records the screen
 * path so goBack can return to and refresh the previous screen. Funds and medallions are loaded
 * from the progress file into public fields that the screens read. TapjoyPlugin callbacks arrive
 * here by object name: on resume or connect the point balance is fetched, spent on the server, and
 * then credited to the saved funds.
 */
using System.Collections.Generic;
using UnityEngine;

public class menuLoop : MonoBehaviour
{
    /// <summary>
    /// Assigned from the inspector.
    /// </summary>
    public Transform[] mainMenuEndPosition;

    /// <summary>
    /// Not read or written anywhere below.
    /// </summary>
    private GameObject mouseOver = null;

    /// <summary>
    /// Start replaces this with the clip loaded from Resources, so an inspector value is
    /// overwritten.
    /// </summary>
    public AudioClip mainmusic_Clip;
    /// <summary>
    /// Start replaces this with a newly added AudioSource.
    /// </summary>
    public AudioSource mainmusic_Source;

    public AudioSource buttonClick_Source;
    public AudioClip buttonClick_Clip;

    public Camera camera;
    /// <summary>
    /// Start sets this from the screen size.
    /// </summary>
    private float screenRatio;

    /// <summary>
    /// Created in Start. Every funds, medallion and upgrade query below goes through this object.
    /// </summary>
    private UserProgress up;

    /// <summary>
    /// Filled by the loading* methods from the progress file. menuManager.refreshAptaText displays
    /// it.
    /// </summary>
    public int AptaFunds;
    public int Medalions;
    /// <summary>
    /// Holds the last value returned by getNumberOfAvailableUpgrade.
    /// </summary>
    public int avUpgrades;
    public int regionTmpSelection = 0;

    /// <summary>
    /// Reassigned by every FadeBlackOut or FadeBlackIn call, so only the latest fade flow is kept.
    /// </summary>
    private GoTweenFlow mainmenuFlow;
    /// <summary>
    /// Built once in Start. FadeBlackOut and FadeBlackIn reuse these two tweens rather than
    /// creating new ones.
    /// </summary>
    public GoTween BlackFadeOut;
    public GoTween BlackFadeIn;

    public GameObject black_img;

    public GameObject UnityLoading;

    /* SCREEN */
    public stack undoPool;

    public GameObject mainMenuScreen;
    public GameObject settingsScreen;
    public GameObject settingsScreenAr;
    public GameObject upgradesScreen;
    public GameObject upgradesScreenAr;
    public GameObject credits;
    public GameObject customize;
    public GameObject customizeAr;

    public GameObject regionScreen;
    public GameObject regionScreenAr;
    public GameObject levelScreen;
    public GameObject levelScreenAr;
    public GameObject aptaFundsScreen;
    public GameObject aptaFundsScreenAr;

    public GameObject introScreen;
    public GameObject loadingScreen;
    public GameObject confirmationScreen;

	public circlesBackground circleBG;
	
    /// <summary>
    /// Starts true, so isbuttonsActivated reports false until activateTouch is called.
    /// </summary>
    private bool isAnimating = true;

    /// <summary>
    /// Set from the saved "screen" preference in Start. The value "main" or an unknown value opens
    /// the main menu.
    /// </summary>
    private string flagJumpScreen = "main";
	
	
	/// <summary>
	/// Set only by TapjoyConnectSuccess. showOffers reconnects while it is false.
	/// </summary>
	private bool isTapjoyConnected = false;
    public string _appId = "YOUR_INMOBI_APP_ID";
    private string tapPointsLabel = string.Empty;
    // Points asked to be spent and not yet answered; they are credited once the spend succeeds.
    private int tapPointsSpending = 0;

    /// <summary>
    /// Unity calls this with false when the app returns to the foreground. Fetching the balance
    /// there starts the TapPointsLoaded, spend and credit chain again.
    /// </summary>
    void OnApplicationPause(bool pause)
    {

        if (pause)
        {
            Debug.Log("the home button is pressed - applying pause game before");

        }
        else
        {
            
            Debug.Log("we are back in game");
            TapjoyPlugin.GetTapPoints();

        }
    }
    /// <summary>
    /// Order matters here. The fade tweens must exist before any loading* call, because each one
    /// calls FadeBlackOut, which inserts BlackFadeOut.
    /// </summary>
    void Start()
    {
        
        Debug.Log("loading actions");

		InMobiAndroid.loadAction(_appId, 0L);
        
        int width = Screen.width;
        int height = Screen.height;

        screenRatio = (float)width / height; //2880 / 1720 =1.67

        up = new UserProgress();

        // Defaults both volumes to 50 on first run. Volume is the stored percentage times 0.01, so
        // 50 gives 0.5.
        if (!PlayerPrefs.HasKey("music")) PlayerPrefs.SetInt("music", 50);
        if (!PlayerPrefs.HasKey("sfx")) PlayerPrefs.SetInt("sfx", 50);

        /* ADD AUDIO */
        mainmusic_Source = gameObject.AddComponent<AudioSource>();
        mainmusic_Clip = Resources.Load("Music/MainMenu_Music") as AudioClip;
        mainmusic_Source.clip = mainmusic_Clip;
        mainmusic_Source.loop = true;
        mainmusic_Source.volume = PlayerPrefs.GetInt("music") * 0.01f;
        mainmusic_Source.Play();

        // The click source is only configured here. It is not played in this method.
        buttonClick_Source = gameObject.AddComponent<AudioSource>();
        buttonClick_Clip = Resources.Load("SFX/Button-Click") as AudioClip;
        buttonClick_Source.clip = buttonClick_Clip;
        buttonClick_Source.volume = PlayerPrefs.GetInt("sfx") * 0.01f;

        Debug.Log("START MENU");

        undoPool = new stack();

        // Both tweens keep black_img's current RGB and change only alpha: to 1 for fade-in and to
        // 0 for fade-out, each over 0.5 seconds.
        BlackFadeIn = new GoTween(black_img.transform, 0.5f, new GoTweenConfig().materialColor(new Color(black_img.transform.renderer.material.color.r, black_img.transform.renderer.material.color.g, black_img.transform.renderer.material.color.b, 1.0f)));
        BlackFadeOut = new GoTween(black_img.transform, 0.5f, new GoTweenConfig().materialColor(new Color(black_img.transform.renderer.material.color.r, black_img.transform.renderer.material.color.g, black_img.transform.renderer.material.color.b, 0.0f)));

        // With no saved key, the default "main" is written so later reads find it.
        if (PlayerPrefs.HasKey("screen"))
            flagJumpScreen = PlayerPrefs.GetString("screen");
        else
            PlayerPrefs.SetString("screen", "main");

        // Each deep-link branch writes "main" back so the next launch opens the main menu unless
        // something sets the key again.
        if (flagJumpScreen == "regions")
        {
            loadingRegionScreen();
            PlayerPrefs.SetString("screen", "main");
        }
        else if (flagJumpScreen == "levels")
        {
            loadingLevelScreen();
            PlayerPrefs.SetString("screen", "main");
        }
        else if (flagJumpScreen == "upgrades")
        {
            PlayerPrefs.SetString("screen", "main");
            loadingUpgradesScreen();
        }
        else  
        {
            // Only the main-menu path connects to TapjoyPlugin here. The other paths connect later
            // through showOffers.
            circleBG.updateBackgroundLogo();
            loadingMainMenu();
            tapjoyConnect();
        }
    }


    /// <summary>
    /// Registers this object's name as the receiver of plugin callbacks, then requests a connection
    /// for the current platform. Results arrive later in TapjoyConnectSuccess or TapjoyConnectFail.
    /// On other platforms no connect request is made.
    /// </summary>
    void tapjoyConnect()
    {
		UnityEngine.Debug.Log("---TAPJOY CONNECT CALLED");
		if(Application.platform == RuntimePlatform.Android)
		{
		// You must attach the current thread to the JNI for Android
			    AndroidJNI.AttachCurrentThread();
		}
		
		// The string must match this GameObject's name for the plugin's messages to reach the
		// callback methods below.
		TapjoyPlugin.SetCallbackHandler("menuLoop"); // the name of your Unity Script
	 
		TapjoyPlugin.EnableLogging(true);
     
		if(Application.platform == RuntimePlatform.Android)
		{
					// Supply the Tapjoy sdkKey and appId
			TapjoyPlugin.RequestTapjoyConnect(
			"YOUR_TAPJOY_ANDROID_APP_ID",
			"YOUR_TAPJOY_ANDROID_SECRET_KEY");
		}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		       TapjoyPlugin.RequestTapjoyConnect(
			"YOUR_TAPJOY_IOS_APP_ID",
			"YOUR_TAPJOY_IOS_SECRET_KEY");
		}
		
		UnityEngine.Debug.Log("---TAPJOY CONNECT ENDED");
    }
	
	
    /// <summary>
    /// Fades the black overlay out, pushes the main screen, and loads the player's funds and
    /// medallions. If the progress file does not exist, up.Create runs before the reads.
    /// </summary>
    void loadingMainMenu()
    {
        FadeBlackOut();

        loadMain();

        dataStream ds = new dataStream();
        ds.setFileName("userProgress.wix", true);

        // Creating the file first means the reads below always have a file to read.
        if (!ds.checkIfFileExists()) up.Create();
        AptaFunds = (int)up.getAptaFundsFromFile();
        Medalions = up.getTotalMedalion();

        ds = null;
    }

    /// <summary>
    /// Plays the 0.5 s alpha-to-zero tween after a 0.1 s delay. When it finishes, black_img is
    /// deactivated so the overlay stops being drawn.
    /// </summary>
    void FadeBlackOut()
    {
        mainmenuFlow = new GoTweenFlow();
        mainmenuFlow.autoRemoveOnComplete = true;
        mainmenuFlow.insert(0.1f, BlackFadeOut);
        mainmenuFlow.play();
        mainmenuFlow.setOnCompleteHandler((c) =>
        {
            black_img.SetActive(false);
            return;
        });
    }

    /// <summary>
    /// Mirrors FadeBlackOut. black_img is activated in the start handler so the tween to full alpha
    /// is visible.
    /// </summary>
    void FadeBlackIn()
    {
        mainmenuFlow = new GoTweenFlow();
        mainmenuFlow.autoRemoveOnComplete = true;
        mainmenuFlow.insert(0.1f, BlackFadeIn);
        mainmenuFlow.play();
        mainmenuFlow.setOnStartHandler((c) =>
        {
            black_img.SetActive(true);
            return;
        });
    }

    public bool isbuttonsActivated()
    {
        return !isAnimating;
    }

    public void activateTouch()
    {
        isAnimating = false;
    }

    public void deActivateTouch()
    {
        isAnimating = true;
    }

    public void showOffers()
    {
        if(isTapjoyConnected)
        {
        TapjoyPlugin.ShowOffers();
        }
        else
        {
            tapjoyConnect();
        }
        
    }

    /// <summary>
    /// Shows or hides a screen's upgrade badge for one region. A count of 0 hides all three
    /// objects. Otherwise it shows the background and whichever text matches the language. If bg is
    /// non-null, txt and txtAr must be non-null too.
    /// </summary>
    public void refreshAvailableUpgrades(GameObject bg, GameObject txt, GameObject txtAr, int regionNumber)
    {
        if(bg != null)
        {
            int number =  getNumberOfAvailableUpgrade(regionNumber);
            if(number == 0)
            {
                bg.SetActive(false);
                txt.SetActive(false);
                txtAr.SetActive(false); 
            }
            else
            {
                bg.SetActive(true);
                if(isEnglish())
                { 
                    txt.SetActive(true);
                    txtAr.SetActive(false);
                    txt.GetComponent<TextMesh>().text = number.ToString();
                }
                else
                {
                    txt.SetActive(false);
                    txtAr.SetActive(true);
                    txtAr.GetComponent<TextMesh>().text = number.ToString();
                    // Run after the text is assigned, so the Arabic component works on the new
                    // number.
                    txtAr.GetComponent<SetArabic3dTextHindu>()._Start();
                }
            }
        }
    }

    public int getNumberOfAvailableUpgrade(int regionCar)
    {
        avUpgrades = up.AvailableUpgrades(regionCar);
        return avUpgrades;

    }

    /// <summary>
    /// Totals available upgrades across the first five regions whose medallion threshold in
    /// regionsLoop.regionsMedalions the player meets. For example, with 12 medallions and
    /// thresholds 0, 10 and 20, regions 0 and 1 count. After sorting, the last element is the
    /// largest, so the badge hides only when every counted region has 0. If no region qualifies,
    /// the loop body never runs and the badge keeps its previous state.
    /// </summary>
    public void displayAllCarsAvailableUpgrades(GameObject bg, GameObject txt, GameObject txtAr)
    {
        if( bg != null)
        {
            List<int> numbers = new List<int>();
            int medalions = up.getTotalMedalion();
            for(int i = 0; i<5; i++)
            {
                // Reads thresholds from the English region screen's component whatever the
                // language.
                if(medalions >= regionScreen.GetComponent<regionsLoop>().regionsMedalions[i])
                {
                    numbers.Add(getNumberOfAvailableUpgrade(i));
                }
            }

            numbers.Sort();

            foreach (int n in numbers)
            {
                if(numbers[numbers.Count-1] == 0)
                {
                    bg.SetActive(false);
                    txt.SetActive(false);
                    txtAr.SetActive(false);
                }
                else
                {
                    bg.SetActive(true);
                    if(isEnglish())
                    { 
                        txt.SetActive(true);
                        txtAr.SetActive(false);
                    }
                    else
                    {
                        txt.SetActive(false);
                        txtAr.SetActive(true);
                    }
                    int numberU = 0;
                    for(int i=0;i<numbers.Count;i++)
                    {
                        numberU+=numbers[i];
                    }

                 if(isEnglish())
                {
                   
                    txt.GetComponent<TextMesh>().text = numberU.ToString();
                }
                else
                {
                    
                    txtAr.GetComponent<TextMesh>().text = numberU.ToString();
                    txtAr.GetComponent<SetArabic3dTextHindu>()._Start();
                }

                }
            }

        }
    }
    /// <summary>
    /// Hides and pops the current screen, then reactivates the one now on top and reruns its setup.
    /// The stack needs at least two entries. The upgrade badge is refreshed for region 0. Each
    /// component check is independent, so a screen carrying several of these components is
    /// refreshed by each one.
    /// </summary>
    public void goBack()
    {
        undoPool.getTopElement().SetActive(false);
        undoPool.pop();
        undoPool.getTopElement().GetComponent<menuManager>().refreshAptaText();
        undoPool.getTopElement().SetActive(true);

        if(undoPool.getTopElement().GetComponent<menuManager>().upgradesNumber != null)
            refreshAvailableUpgrades(undoPool.getTopElement().GetComponent<menuManager>().upgradesNumberBg,
                undoPool.getTopElement().GetComponent<menuManager>().upgradesNumber,
                undoPool.getTopElement().GetComponent<menuManager>().upgradesNumberAr,
                0);

        if (undoPool.getTopElement().GetComponent<mainmenuLoop>() != null)
            undoPool.getTopElement().GetComponent<mainmenuLoop>().Start();

        if (undoPool.getTopElement().GetComponent<levelsLoop>() != null)
            undoPool.getTopElement().GetComponent<levelsLoop>().displayLevel(PlayerPrefs.GetInt("rgn"));

        if (undoPool.getTopElement().GetComponent<upgradeLoop>() != null)
            undoPool.getTopElement().GetComponent<upgradeLoop>()._Start();

        if (undoPool.getTopElement().GetComponent<regionsLoop>() != null)
            undoPool.getTopElement().GetComponent<regionsLoop>()._Start();

        if (undoPool.getTopElement().GetComponent<customizeLoop>() != null)
            undoPool.getTopElement().GetComponent<customizeLoop>()._Start();
    }

    /// <summary>
    /// The main screen gets its menuLoop link before being pushed, so its buttons can call back
    /// into this object.
    /// </summary>
    public void loadMain()
    {
        mainMenuScreen.SetActive(true);
        mainMenuScreen.GetComponent<mainmenuLoop>().setMenuLoopLink(this);
        undoPool.push(mainMenuScreen);
    }

    public bool isEnglish()
    {

        // Language 0 means English. Any other stored value, including a missing key that reads as
        // 0… actually a missing key reads as 0 and so counts as English, while any other value
        // counts as not English.
        if(PlayerPrefs.GetInt("language") == 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Builds the stack main, then region, so back returns to the main menu. The main screen is
    /// linked but not activated here.
    /// </summary>
    void loadingRegionScreen()
    {
        FadeBlackOut();

        dataStream ds = new dataStream();
        ds.setFileName("userProgress.wix", true);

        if (!ds.checkIfFileExists()) up.Create();
        AptaFunds = (int)up.getAptaFundsFromFile();
        Medalions = up.getTotalMedalion();

        if (isEnglish())
        {
            regionScreen.SetActive(true);
            regionScreen.GetComponent<regionsLoop>().setMenuLoopLink(this);
            regionScreen.GetComponent<regionsLoop>()._Start();

            mainMenuScreen.GetComponent<mainmenuLoop>().setMenuLoopLink(this);

            undoPool.push(mainMenuScreen);
            undoPool.push(regionScreen);
        }
        else
        {
            regionScreenAr.SetActive(true);
            regionScreenAr.GetComponent<regionsLoop>().setMenuLoopLink(this);
            regionScreenAr.GetComponent<regionsLoop>()._Start();
            mainMenuScreen.GetComponent<mainmenuLoop>().setMenuLoopLink(this);

            undoPool.push(mainMenuScreen);
            undoPool.push(regionScreenAr);
        }
    }

    /// <summary>
    /// Pushes main, region and level in that order so goBack walks back one screen at a time. Only
    /// the level screen is activated. Levels are shown for the saved "rgn" region.
    /// </summary>
    void loadingLevelScreen()
    {
        FadeBlackOut();

        dataStream ds = new dataStream();
        ds.setFileName("userProgress.wix", true);

        if (!ds.checkIfFileExists()) up.Create();
        AptaFunds = (int)up.getAptaFundsFromFile();
        Medalions = up.getTotalMedalion();

        if (isEnglish())
        {
            levelScreen.SetActive(true);
            levelScreen.GetComponent<levelsLoop>().setMenuLoopLink(this);
            levelScreen.GetComponent<levelsLoop>().Start();
            levelScreen.GetComponent<levelsLoop>().displayLevel(PlayerPrefs.GetInt("rgn"));

            mainMenuScreen.GetComponent<mainmenuLoop>().setMenuLoopLink(this);
            regionScreen.GetComponent<regionsLoop>().setMenuLoopLink(this);

            undoPool.push(mainMenuScreen);
            undoPool.push(regionScreen);
            undoPool.push(levelScreen);
        }
        else
        {
            levelScreenAr.SetActive(true);
            levelScreenAr.GetComponent<levelsLoop>().setMenuLoopLink(this);
            levelScreenAr.GetComponent<levelsLoop>().Start();
            levelScreenAr.GetComponent<levelsLoop>().displayLevel(PlayerPrefs.GetInt("rgn"));

            mainMenuScreen.GetComponent<mainmenuLoop>().setMenuLoopLink(this);
            regionScreenAr.GetComponent<regionsLoop>().setMenuLoopLink(this);

            undoPool.push(mainMenuScreen);
            undoPool.push(regionScreenAr);
            undoPool.push(levelScreenAr);
        }
    }

    /// <summary>
    /// Pushes the four screens in navigation order, with upgrades on top. The screens below it are
    /// only linked, not activated, until goBack reaches them. The English and Arabic branches use
    /// separate screen objects, so the stack holds only one language's set.
    /// </summary>
    void loadingUpgradesScreen()
    {
        FadeBlackOut();

        dataStream ds = new dataStream();
        ds.setFileName("userProgress.wix", true);

        if (!ds.checkIfFileExists()) up.Create();
        AptaFunds = (int)up.getAptaFundsFromFile();
        Medalions = up.getTotalMedalion();

        if (isEnglish())
        {
            upgradesScreen.SetActive(true);
            upgradesScreen.GetComponent<upgradeLoop>().setMenuLoopLink(this);
            upgradesScreen.GetComponent<upgradeLoop>()._Start();

            mainMenuScreen.GetComponent<mainmenuLoop>().setMenuLoopLink(this);
            regionScreen.GetComponent<regionsLoop>().setMenuLoopLink(this);
            levelScreen.GetComponent<levelsLoop>().setMenuLoopLink(this);

            undoPool.push(mainMenuScreen);
            undoPool.push(regionScreen);
            undoPool.push(levelScreen);
            undoPool.push(upgradesScreen);
        }
        else
        {
            upgradesScreenAr.SetActive(true);
            upgradesScreenAr.GetComponent<upgradeLoop>().setMenuLoopLink(this);
            upgradesScreenAr.GetComponent<upgradeLoop>()._Start();

            mainMenuScreen.GetComponent<mainmenuLoop>().setMenuLoopLink(this);
            regionScreenAr.GetComponent<regionsLoop>().setMenuLoopLink(this);
            levelScreenAr.GetComponent<levelsLoop>().setMenuLoopLink(this);

            undoPool.push(mainMenuScreen);
            undoPool.push(regionScreenAr);
            undoPool.push(levelScreenAr);
            undoPool.push(upgradesScreenAr);
        }
    }

    void OnApplicationQuit()
    {
        WSFlurryBinding.Instance.EndSession();
    }

    public string getApplicationPath()
    {
        // The trailing slash lets callers append a file name directly.
        return Application.persistentDataPath + "/";
    }

    /// <summary>
    /// Marks the connection so showOffers opens offers, then asks for the balance, which answers in
    /// TapPointsLoaded.
    /// </summary>
    public void TapjoyConnectSuccess(string message)
    {
        isTapjoyConnected = true;
        UnityEngine.Debug.Log("Successfuly connected to tapjoy with msg: " + message);

        TapjoyPlugin.GetTapPoints();
        UnityEngine.Debug.Log("Call gettappoints!!! yalla biatch");
    }

    public void TapjoyConnectFail(string message)
    {
        Debug.Log(message);
    }


    /* TAPJOY CALLBACK METHODS BELOW */
    public void TapPointsLoaded(string message)
    {
        Debug.Log("TapPointsLoaded: " + message);
        tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();

        // For example, a balance of 30 sets tapPointsSpending to 30 and spends 30. A balance of 0
        // still asks to spend 0, and later credits 0.
        int tmpAptaFunds = TapjoyPlugin.QueryTapPoints();
        // A balance that comes again while its spend is unanswered is the same points: left alone.
        if (tapPointsSpending > 0)
            return;
        // The whole balance is spent on the server; TapPointsSpent credits it to the saved funds,
        // so points are credited only once they have left the server.
        tapPointsSpending = tmpAptaFunds;
        TapjoyPlugin.SpendTapPoints(tmpAptaFunds);
    }

    public void TapPointsLoadedError(string message)
    {
        Debug.Log("TapPointsLoadedError: " + message);
        tapPointsLabel = "TapPointsLoadedError: " + message;
    }

    /// <summary>
    /// Credits the amount recorded when the spend was asked, not the balance reported afterwards.
    /// The field is cleared first so a later TapPointsLoaded can start a new spend. For example, 30
    /// pending adds 30 to the file and logs "Amount" = "30".
    /// </summary>
    public void TapPointsSpent(string message)
    {
        Debug.Log("TapPointsSpent: " + message);
        tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();

        int tmpAptaFunds = tapPointsSpending;
        tapPointsSpending = 0;
        up.incrementAptaFundsToFile((uint)tmpAptaFunds);
        Dictionary<string, string> aptaFlurry = new Dictionary<string, string>();
        aptaFlurry.Add("Amount", tmpAptaFunds + "");
        WSFlurryBinding.Instance.logEvent("AptaFunds_page", aptaFlurry, false);
        UnityEngine.Debug.Log("Awarded to user " + tmpAptaFunds);
    }

    /// <summary>
    /// Clearing the pending amount lets the next TapPointsLoaded try the spend again. Nothing is
    /// credited.
    /// </summary>
    public void TapPointsSpendError(string message)
    {
        Debug.Log("TapPointsSpendError: " + message);
        tapPointsLabel = "TapPointsSpendError: " + message;
        tapPointsSpending = 0;
    }

    /// <summary>
    /// Only updates the label. Funds are credited solely through the spend path.
    /// </summary>
    public void TapPointsAwarded(string message)
    {
        Debug.Log("TapPointsAwarded: " + message);
        tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
    }

    public void TapPointsAwardError(string message)
    {
        Debug.Log("TapPointsAwardError: " + message);
        tapPointsLabel = "TapPointsAwardError: " + message;
    }

    /// <summary>
    /// The plugin's default alert is shown for every earned-currency callback.
    /// </summary>
    public void CurrencyEarned(string message)
    {
        Debug.Log("CurrencyEarned: " + message);
        tapPointsLabel = "Currency Earned: " + message;
        TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();
    }

    /// <summary>
    /// Each ad-loaded callback shows its ad right away. The matching error callback only records
    /// the message.
    /// </summary>
    public void FullScreenAdLoaded(string message)
    {
        Debug.Log("FullScreenAdLoaded: " + message);
        tapPointsLabel = "FullScreenAdLoaded: " + message;
        TapjoyPlugin.ShowFullScreenAd();
    }

    public void FullScreenAdError(string message)
    {
        Debug.Log("FullScreenAdError: " + message);
        tapPointsLabel = "FullScreenAdError: " + message;
    }

    public void DailyRewardAdLoaded(string message)
    {
        Debug.Log("DailyRewardAd: " + message);
        tapPointsLabel = "DailyRewardAd: " + message;
        TapjoyPlugin.ShowDailyRewardAd();
    }

    public void DailyRewardAdError(string message)
    {
        Debug.Log("DailyRewardAd: " + message);
        tapPointsLabel = "DailyRewardAd: " + message;
    }

    public void DisplayAdLoaded(string message)
    {
        Debug.Log("DisplayAdLoaded: " + message);
        tapPointsLabel = "DisplayAdLoaded: " + message;
        TapjoyPlugin.ShowDisplayAd();
    }

    public void DisplayAdError(string message)
    {
        Debug.Log("DisplayAdError: " + message);
        tapPointsLabel = "DisplayAdError: " + message;
    }

    public void VideoAdStart(string message)
    {
        Debug.Log("VideoAdStart: " + message);
        tapPointsLabel = "VideoAdStart: " + message;
    }

    public void VideoAdError(string message)
    {
        Debug.Log("VideoAdError: " + message);
        tapPointsLabel = "VideoAdError: " + message;
    }

    public void VideoAdComplete(string message)
    {
        Debug.Log("VideoAdComplete: " + message);
        tapPointsLabel = "VideoAdComplete: " + message;
    }
}
