/*
 * Runs an in-game level editor on top of the gameManager state it extends. Each frame Update
 * advances the auto-save timer, clears the selection on a double click and then calls its
 * per-frame helpers in a fixed order, while OnGUI draws IMGUI windows whose visibility flags the
 * menu buttons flip. The category tabs act as one choice, and a tab switch leaves colliders on
 * only for that category's objects, while Test turns every category on and OnGUI swaps to the test
 * window. saveLevel writes the shared object lists (groundArray, enemyArray, natureArray and the
 * rest) as a flat run of values whose order is the file format, and autoSave reuses it for a
 * silent backup. The getTotal methods and getNeededAmmo sum enemy and collectible values from
 * those same lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
public partial class EditorLoop : gameManager
{

    #region variables

  
    //===================================//
    //========= Default variables =======//
    //===================================//
    public float sizeOfGridBox = 10;
    //Objects Array
	//tex<= an empty background texture used as a background for the different menus
    //screenPoint<= screen point on which we click to create object
    //cameraInitPos<= the camera position
    public GameObject[] TheCars;    
    public GameObject Seperator;
    public GameObject TheGrid;
    public GameObject statScreen;
    /// <summary>
    /// curSelObjs is the multi-selection list; a double click in Update empties it.
    /// </summary>
    public GameObject curSelObj;
    public string curSelType;
    public List<GameObject> curSelObjs = new List<GameObject>();
    public List<Vector2> gap = new List<Vector2>();
    public GameObject creationtmp;
    public CameraManager camManager;
    /// <summary>
    /// Refreshed from Event.current at the start of every OnGUI call, so it holds the event being
    /// handled in the current GUI pass.
    /// </summary>
    public Event e;
    private Texture tex;
    private Vector3 screenPoint;
    private Vector3 cameraInitPos;
    //the level's enemy health, places and turns, and its birds' places, while a Test runs, given back at Stop
    private List<int> testEnemyHealth = new List<int>();
    private List<Vector3> testEnemyPosition = new List<Vector3>();
    private List<Quaternion> testEnemyRotation = new List<Quaternion>();
    private List<Vector3> testBirdPosition = new List<Vector3>();
    //Rects to draw out of GUI.window
    private Rect mainRect;
    private Rect loadRect;
    private Rect airGroundRect;
    private Rect layerRect;
    private Rect tabsRect;
    private Rect groundRect;
    private Rect treeRect;
    private Rect enemiesRect;
    private Rect testRect;
    private Rect saveRect;
    private Rect msgRect;
    private Rect propRect;
    private Rect selectionRect;
    private Rect collectablesRect;
    private Rect analyticsRect;
    private Rect lvlpropRect;
    private Rect carpropRect;
    private Rect obstaclesRect;
    private Rect stuntsRect;
    private Rect natureRect;
    //Visiblity bools
    private string msgLog;
    /// <summary>
    /// Category tab flags: a tab button turns its own flag over and clears the other seven, so at
    /// most one tab is open after any button press; Ground starts open.
    /// </summary>
    private bool isCollectablesVisible = false;
    private bool isDecorationVisible = false;	
    private bool isTabsVisible = true;
    private bool isGroundVisible = true;
    private bool isAirGroundVisible = false;
    private bool isObstaclesVisible = false;
    private bool isEnemiesVisible = false;
    private bool isPlayerCreated = false;
    private bool isSaveClicked = false;
    private bool isLayersClicked = false;
    private bool overrideSave = false;
    private bool isDataAnalytics = false;
    private bool islvlpropVisible = false;
    private bool iscarpropVisible = false;
    private bool isDisplayMsg = false;
    private bool isSelectionClicked = true;
    private bool isPropertyVisible = true;
    private bool isStuntsVisible = false;
    private bool isNatureVisible =false;
    //Layers
    private bool groundLayer = true;
    private bool airgroundLayer = true;
    private bool enemyLayer = true;
    private bool collectablesLayer = true;
    private bool decorationLayer = true;
    private bool ObstaclesLayer = true;
    private bool stuntsLayer = true;
    private bool natureLayer = true;
	
    //radio buttons
    public bool rg1 = true;
    public bool rg2;
    public bool rg3;
    public bool rg4;
    public bool rg5;
    /// <summary>
    /// Game type toggles for the main menu; setLevelType clears all three and the caller sets its
    /// own one back, so exactly one stays checked.
    /// </summary>
    public bool btn1 = true;
    public bool btn2;
    public bool btn3;
    public bool refreshAgainAssetsRegion;
    /// <summary>
    /// Holds the regionNumber that was current just before a level is loaded from the list.
    /// </summary>
    public int recentRegionNumber;
    public bool dragBoolOnce = true;
    /// <summary>
    /// Two left presses closer than this many seconds count as a double click: presses at 10.00 and
    /// 10.15 give 0.15 &lt; 0.2, so the selection is cleared.
    /// </summary>
    protected float doubleClickDelay = 0.2f;
    protected Vector3 initMousePos = Vector3.zero;
    //Other stuff
    private TimerClass timer;
    /// <summary>
    /// Replaced in Start by Screen.width - 20 and used as the width of every category panel.
    /// </summary>
    private float screenWidth = 900;
    /// <summary>
    /// Stored inverted: creating(true) sets it false and creating() returns its negation.
    /// </summary>
    private bool notCreating = true;
    public bool isLeftMouseDown = false;
    public bool objectselected = false;
    public bool isDraging = false;

    /// <summary>
    /// Time of the last left press, compared against doubleClickDelay in Update.
    /// </summary>
    protected float previousClick = 0f;
    protected float releaseTimerDummy = 0f;
    //=============================//
    // Properties menu variables   //
    //=============================//
    public int startPosX = 20;
    public int startPosY = 20;
    CalculateBounds bounds = new CalculateBounds();

    //============================//
    //Menu last states
    //============================//
    string str2 = "---";
    string str3 = "---";
    string str4 = "---";
    string str5 = "---";
    string str6 = "---";
    string str7 = "---";
    string str8 = "---";
    /// <summary>
    /// Name typed in the save window; the TextField caps it at 25 characters.
    /// </summary>
    string levelname = "Untitled.wix";
    /// <summary>
    /// Scroll offsets are kept as fields so each list keeps its scroll position between GUI passes.
    /// </summary>
    private Vector2 groundScroll = Vector2.zero;
    private Vector2 airgroundScroll = Vector2.zero;
    private Vector2 treeScroll = Vector2.zero;
    private Vector2 enemiesScroll = Vector2.zero;
    private Vector2 loadlvlScroll = Vector2.zero;
    private Vector2 propScroll = Vector2.zero;
    private Vector2 collScroll = Vector2.zero;
    private Vector2 obstScroll = Vector2.zero;
    private Vector2 stuntsScroll = Vector2.zero;
    private Vector2 natureScroll = Vector2.zero;
    public string str = string.Empty;
    #endregion
    //===========================================//
    //============ Main Functions ===============//
    //===========================================//
    void Start()
    {
        // The first click's double-click timing is measured from the moment the editor starts.
        previousClick = Time.time;
        fillInInitArrays(regionNumber);
        // Leaves a 10-pixel margin on both sides, since the category panels start at x = 10.
        screenWidth = Screen.width - 20;

        mainRect = new Rect(startPosX, startPosY, 120, 530);

        tabsRect = new Rect(10, 10, 805, 20);

        // Load and save open just right of the main menu: it is 120 wide at startPosX, and these
        // start 130 further over, leaving a 10-pixel gap.
        loadRect = new Rect(startPosX + 130, startPosY+10, 170, 260);
        saveRect = new Rect(startPosX + 130, startPosY + 31, 200, 150);
        airGroundRect = new Rect(10, 30, screenWidth, 100);
        groundRect = new Rect(10, 30, screenWidth, 100);
        treeRect = new Rect(10, 30, screenWidth, 100);
        enemiesRect = new Rect(10, 30, screenWidth, 100);
        collectablesRect = new Rect(10, 30, screenWidth, 100);

        testRect = new Rect((10), 140, 120, 100);
        obstaclesRect = new Rect (10, 30, screenWidth, 100);
        msgRect = new Rect((Screen.width / 2) - 75, (Screen.height / 2) - 75, 200, 200);

        // Right-aligned: x = Screen.width - 160 with a width of 150 leaves 10 pixels to the right
        // edge, and it is 400 tall, centred on the screen height.
        propRect = new Rect (Screen.width-160,(Screen.height/2)-200,  150, 400);

        // Sits on the bottom-left corner: 200 tall starting 200 above the screen bottom.
        analyticsRect = new Rect(10,Screen.height-200,500,200);

        lvlpropRect = new Rect(Screen.width - 210, (Screen.height / 2) - 200, 200, 400);

        carpropRect = new Rect(Screen.width - 160, (Screen.height / 2) - 200, 150, 400);

        stuntsRect = new Rect(10, 30, screenWidth, 100);
        natureRect = new Rect(10, 30, screenWidth, 100);

        layerRect = new Rect(startPosX + 130, startPosY + 330, 110, 250);

        //Selection
        selectionRect = new Rect((Screen.width)-160, (Screen.height / 2) - 300, 210, 300);
        //save and load disable gameloop in start
        GetComponent<GameLoop>().enabled = false;
        //Set Camera reset position
        cameraInitPos = Camera.main.transform.position;
        //Set new timer onject;
        timer = new TimerClass();

    }
    //********************************* Main Control Methods ********************************************************************//

   public void setDragginType(string newtype){draggingType = newtype;}
   /// <summary>
   /// Setter and getter pairs for the creation, drag and dragging-type state that other editor code
   /// reads.
   /// </summary>
   public void creating(bool cre) { notCreating=!cre; }
   public void draging(bool drag) { isDraging = drag; }
    public string getDragginType(){return draggingType;}
    public bool creating(){return !notCreating;}
    public bool draging(){return isDraging;}
    public string draggingType; 

    /// <summary>
    /// Adds Enemy.health over enemyArray but leaves out anything that carries an ObstacleEnemy
    /// component; an empty array gives 0.
    /// </summary>
    public int getTotalNumberOfEnemiesHealth() {

        int enemiesHealth = 0;
        foreach (GameObject enemy in enemyArray) {

            // Example: enemies with health 5 and 3 plus an obstacle enemy of 10 give 8.
            if (enemy.GetComponent<ObstacleEnemy>() == null)
                enemiesHealth = enemiesHealth + enemy.GetComponent<Enemy>().health;

        }
         return enemiesHealth;
    }

    /// <summary>
    /// Unlike the health sum, obstacle enemies are counted here: every enemy's killScore is added.
    /// </summary>
    public int getTotalDNAFromEnemies() {
        int enemiesDNA = 0;
        foreach (GameObject enemy in enemyArray)
        {
            enemiesDNA = enemiesDNA + enemy.GetComponent<Enemy>().killScore;
        }
        return enemiesDNA;
    }

    /// <summary>
    /// Equals getTotalDNAFromEnemies plus getTotalTreeDNA: enemy killScore, then toAdd of each
    /// collectible that has a DNATree, read from its Collectible component.
    /// </summary>
    public int getTotlaDNAInScene() {

        int totalDNA = 0;
        foreach (GameObject enemy in enemyArray)
        {
            totalDNA = totalDNA + enemy.GetComponent<Enemy>().killScore;
        }

        foreach (GameObject collectible in collectablesArray)
        {
            if (collectible.GetComponent<DNATree>() != null)
                totalDNA = totalDNA + collectible.GetComponent<Collectible>().toAdd;
        }
        return totalDNA;
    }

    public int getTotalTreeDNA() {
        int totalDNA = 0;
        foreach (GameObject collectible in collectablesArray)
        {
            if (collectible.GetComponent<DNATree>() != null)
                totalDNA = totalDNA + collectible.GetComponent<Collectible>().toAdd;
        }
        return totalDNA;
    }

    /// <summary>
    /// Counts the DNA trees among the collectables, the same ones whose values getTotalTreeDNA
    /// adds.
    /// </summary>
    public int getTotalTree() {
        int totalCount = 0;
        foreach (GameObject collectible in collectablesArray)
        {
            if (collectible.GetComponent<DNATree>() != null)
                totalCount++;
        }
        return totalCount;
    }

    /// <summary>
    /// Counts Boost collectables; getTotalBoostValues below sums their toAdd instead.
    /// </summary>
    public int getTotalBoost() {
        int totalCount = 0;
        foreach (GameObject collectible in collectablesArray)
        {
            if (collectible.GetComponent<Boost>() != null)
                totalCount++;
        }
        return totalCount;
    }
    public int getTotalBoostValues() {

        int culmulativeBoost = 0;
        foreach (GameObject collectible in collectablesArray)
        {
            if (collectible.GetComponent<Boost>() != null)
                culmulativeBoost += collectible.GetComponent<Boost>().toAdd;
        }
        return culmulativeBoost;
    }

    public int getTotalRepairValues() {

        int culmulativeRepair = 0;
        foreach (GameObject collectible in collectablesArray)
        {
            if (collectible.GetComponent<Repair>() != null)
                culmulativeRepair += collectible.GetComponent<Repair>().toAdd;
        }
        return culmulativeRepair;
    }

    /// <summary>
    /// The collectable sums from here down each pick one component type and add that component's
    /// own toAdd.
    /// </summary>
    public int getTotalCollectableAptaFunds() {
        int total = 0;
        foreach (GameObject collectible in collectablesArray)
        {
            if (collectible.GetComponent<Coins>() != null)
                total += collectible.GetComponent<Coins>().toAdd;
        }
        return total;
    }
    public int getTotalMachineGunCollectable() {
        int total = 0;
        foreach (GameObject collectible in collectablesArray)
        {
            if (collectible.GetComponent<MachineGunAmo>() != null)
                total += collectible.GetComponent<MachineGunAmo>().toAdd;
        }
        return total;
    }
    public int getTotalMissileCollectable() {
        int total = 0; foreach (GameObject collectible in collectablesArray)
        {
            if (collectible.GetComponent<MissileAmo>() != null)
                total += collectible.GetComponent<MissileAmo>().toAdd;
        }

        return total;
    }
    public int getTotalTeslaCollectable() {
        int total = 0;
        foreach (GameObject collectible in collectablesArray)
        {
            if (collectible.GetComponent<TeslaAmo>() != null)
                total += collectible.GetComponent<TeslaAmo>().toAdd;
        }
        return total;
    }
    /// <summary>
    /// Enemy health still standing after all available ammo is spent, with each round weighted by
    /// its damage; ammo is what lies in collectables plus the level's default.
    /// </summary>
    public int getNeededAmmo() {

        int MGD = 1;//Machine gun dammage
        int MsD = 3;//Missile dammage
        int TeD = 6;//Tesla dammage
        //Amos in collectables
        int coMG = getTotalMachineGunCollectable()+ defaultMachineGunAmmo;
        int coMs = getTotalMissileCollectable()+ defaultMissileAmmo;
        int coTe = getTotalTeslaCollectable()+ defaultTeslaAmmo;

        // Example: health 40, machine gun 10+5=15 (15), missiles 2+1=3 (9), tesla 1+0=1 (6): 40 -
        // 30 = 10. A negative result means more damage than health.
        return getTotalNumberOfEnemiesHealth() - (MGD * coMG + MsD * coMs + TeD * coTe);

    }

    public bool isCollectablesActive() { return isCollectablesVisible; }
    public bool isGroundActive() { return isGroundVisible; }
    public bool isDecorationActive() { return isDecorationVisible; }
    public bool isAirGroundActive() { return isAirGroundVisible; }
    public bool isObstaclesActive() { return isObstaclesVisible; }
    public bool isEnemiesActive() { return isEnemiesVisible; }
    public bool isStuntsActive() { return isStuntsVisible;}
    public bool isNatureActive() { return isNatureVisible; }
    /// <summary>
    /// Checks the tabs in this fixed order and returns the first open one's name; null when no tab
    /// is open. Note the capital in "Obstacles".
    /// </summary>
    public string getCurTabType() {
        if (isCollectablesActive())
            return "collectibles";
        if (isGroundActive())
            return "ground";
        if (isDecorationActive())
            return "decoration";
        if (isAirGroundActive())
            return "air";
        if (isObstaclesActive())
            return "Obstacles";
        if (isEnemiesActive())
            return "enemy";
        if (isStuntsActive())
            return "stunts";
        if (isNatureActive())
            return "nature";
        return null;    }

    void Update()
    {
        #region GUI buttons

        // The timer is advanced before autoSave reads it, so the save check sees this frame's
        // elapsed time.
        timer._Update();
        autoSave(5, timer);

        //double click deselect
        if (Input.GetMouseButtonDown(0))
        {
            // previousClick is updated on every press, so a third quick press counts as a second
            // double click and clears again.
            float t = Time.time - previousClick;

            if (t < doubleClickDelay)
            {
                    Debug.Log("DC- deselecting");
                curSelObjs.Clear();
            }
            else {
                Debug.Log("not DC");
            }
            previousClick = Time.time;
        }
        // The double-click clear runs before these helpers, so they see the emptied selection in
        // the same frame.
        detectInputBehaviour();
        detectInputDrag();
        detectObjectSelection();

        updatePositionOfMainMenu();
        detectRelease();
        refreshMovingObjects();
        seperatorHelper();
        cameraType();

        #endregion
    }
    //********************************* Level creation GUI window Update function ********************************************************************//
   

    void OnGUI()
    {

        // OnGUI can run several times per frame, once for each GUI event, so everything below is
        // repeated per event.
        e = Event.current;		
        // While testing, none of the editor windows are drawn; only the small test window is shown
        // and startTesting runs on every GUI event.
        if (!isTesting)
        {

            //Drawing of GUI windows
            mainRect = GUI.Window(0, mainRect, drawMainMenu, "Main");
            // Each window is drawn only while its flag is set; the button or tab that set the flag
            // turns it off again.
            if (isTabsVisible) tabsRect = GUI.Window(1, tabsRect, drawToolsMenu, string.Empty);
            if (isLoadclicked) loadRect = GUI.Window(5, loadRect, drawLoadMenu, "Load Level");
            if (isGroundVisible) groundRect = GUI.Window(2, groundRect, drawGroundMenu, "Ground Elements");
            if (isDecorationVisible) treeRect = GUI.Window(3, treeRect, drawDecorationMenu, "Decoration Elements");
            if (isEnemiesVisible) enemiesRect = GUI.Window(4, enemiesRect, drawEnemiesMenu, "Enemies Elements");
            if (isCollectablesVisible) collectablesRect = GUI.Window(10, collectablesRect, drawCollectablesMenu, "Collectables Elements");
            if (isDataAnalytics) analyticsRect = GUI.Window(11, analyticsRect, drawDataAnalyticsMenu, "Level Analytics");
            if (isSaveClicked) saveRect = GUI.Window(6, saveRect, drawSaveMenu, " save Level");
            if (isDisplayMsg) msgRect = GUI.Window(8, msgRect, drawMsgMenu, "Alert!");
            if (isPropertyVisible) propRect = GUI.Window(9, propRect, drawPropertiesMenu, "Property Panel");
            if (isAirGroundVisible) airGroundRect = GUI.Window(12, airGroundRect, drawAirGroundMenu, "Air Ground element");
            if (islvlpropVisible) lvlpropRect = GUI.Window(13, lvlpropRect, drawlvlProprtiesMenu, "Level Properties");
            if (iscarpropVisible) carpropRect = GUI.Window(14, carpropRect, drawCarProprtiesMenu, "Car Properties");

            if (isObstaclesVisible) obstaclesRect = GUI.Window(15, obstaclesRect, drawObstaclesMenu, "Obstacles Elements");
            if (isStuntsVisible) stuntsRect = GUI.Window(4, stuntsRect, drawStuntsMenu, "Stunts Elements");
            if (isNatureVisible) natureRect = GUI.Window(16, natureRect, drawNatureMenu, "Nature Forces");

            if (isLayersClicked) layerRect = GUI.Window(18, layerRect, drawLayersMenu, "Layers");

            if (isSelectionClicked)
                selectionRect = GUI.Window(17, selectionRect, drawSelectionMenu, "Selection");

        }
        else
        {		
            testRect=GUI.Window(7, testRect,drawTestmenu,"Testing...");
            startTesting();

        }
    }
    //********************************* Main menu Window ********************************************************************//
    void drawMainMenu(int windowID)
    {
        #region Level name label
        // The level's display name and, after "f: ", the file name it was last saved under.
        GUI.Label(new Rect(10, 20, 120, 20), "==Level Name==");
        GUI.Label(new Rect(10, 35, 120, 20), levelName);

        GUI.Label(new Rect(10, 49, 120, 20), "f: " + levelFileName);

        GUI.Label(new Rect(10, 60, 100, 20), "==================");

        #endregion



        // Load, Save, Data Analytics, Car Upgrades and Level Properties each toggle their own
        // panel and close the other four, so at most one of them is open; Layers stays outside
        // this group.
        if (GUI.Button(new Rect(10, 85, 100, 20), "Load"))
        {
            isLoadclicked = !isLoadclicked;
            isSaveClicked = false;
            isDataAnalytics = false;
            iscarpropVisible = false;
            islvlpropVisible = false;
        }
        if (GUI.Button(new Rect(10, 106, 100, 20), "Save"))
        {
            isSaveClicked = !isSaveClicked;
            isLoadclicked = false;
            isDataAnalytics = false;
            iscarpropVisible = false;
            islvlpropVisible = false;
        }
        if (GUI.Button(new Rect(10, 127, 100, 20), "Clear Level"))
        {
            emptySelection();
            clearLevel();
        }

        // This menu is drawn only while not testing, so the toggle below always turns testing on.
        if (GUI.Button(new Rect( 10, 155, 100, 50), "Test"))
        {
            // groundArray holds the start and end lines at its ends, so more than two entries
            // means at least one placed ground piece; with just the two the error is shown.
            if (groundArray.Count > 2)
            {
                // All eight categories get their colliders back for the run, whichever tab was
                // open.
                isTesting = !isTesting;
                GroundCollidersActivation(true);
                AirGroundCollidersActivation(true);
                CollectablesCollidersActivation(true);
                ObstaclesCollidersActivation(true);
                StuntsCollidersActivation(true);
                DecorationCollidersActivation(true);
                EnemiesCollidersActivation(true);
                NatureCollidersActivation(true);
                // Falling ground takes its origin from its Start, and a placed piece has moved since. It is
                // taken again here, before a tile's Update sees the test and destroys what lies far below it.
                foreach (GameObject falling in GameObject.FindGameObjectsWithTag("FallingGround"))
                    foreach (CollapsableGround tile in falling.GetComponentsInChildren<CollapsableGround>())
                        tile.Start();
            }
            else
            {
                displayError("You need to draw some stuff first! car can't spawn on an empty scene...");
            }

        }

        GUI.Label(new Rect(10, 205, 100, 20), "______________________");

        GUI.Label(new Rect(10, 225, 100, 20), "Camera Type");
        // Checkbox bound straight to isCameraPerspective; it changes the field on the click.
        isCameraPerspective = GUI.Toggle(new Rect(10, 240, 100, 25), isCameraPerspective, "Perspective");

        GUI.Label(new Rect(10, 250, 100, 20), "______________________");

        GUI.Label(new Rect(10, 275, 100, 20), "Level/Game Type");

        // GUI.Toggle returns true while checked, so the checked option's branch runs every pass.
        // Clicking unchecked Adventure: Time Based's branch runs, then Adventure's clears all
        // three, keeps btn2 and sets gameType adventure. Clicking the checked one returns false,
        // but its field is not written, so it stays checked.
        if (GUI.Toggle(new Rect(10, 295, 100, 20), btn1, "Time Based"))
        {
            btn1 = setLevelType();
            gameType = gameManager.gameTypes.timeBase;
           
        }
        if (GUI.Toggle(new Rect(10, 315, 100, 20), btn2, "Adventure"))
        {
            btn2 = setLevelType();
            gameType = gameManager.gameTypes.adventure;
        
        }
        if (GUI.Toggle(new Rect(10, 335, 100, 20), btn3, "Stunt"))
        {
            btn3 = setLevelType();
            gameType = gameManager.gameTypes.stunt;
           
        }
        
       
        // Layers opens independently of the other panels.
        if (GUI.Button(new Rect(10, 360, 100, 22), "Layers"))
        {
            isLayersClicked = !isLayersClicked;
        }

        if (GUI.Button(new Rect(10, 390, 100, 22), "Data Analytics"))
        {
            isDataAnalytics = !isDataAnalytics;
            isLoadclicked = false;
            isSaveClicked = false;
            iscarpropVisible = false;
            islvlpropVisible = false;
        }
        if (GUI.Button(new Rect(10, 422, 100, 22), "Car Upgrades"))
        {
            iscarpropVisible = !iscarpropVisible;
            isLoadclicked = false;
            isSaveClicked = false;
            isDataAnalytics = false;
            islvlpropVisible = false;
        }
        if (GUI.Button(new Rect(10, 446, 102, 22), "Level Properties"))
        {
            islvlpropVisible = !islvlpropVisible;
            isLoadclicked = false;
            isSaveClicked = false;
            isDataAnalytics = false;
            iscarpropVisible = false;
        }
        // The level is cleared before a random one is generated into it.
        if (GUI.Button(new Rect(10, 480, 102, 40), "Generate Level"))
        {
            clearLevel();
            GenerateRandomLevel();
        }

        // With no Rect, the whole window area is draggable.
        GUI.DragWindow();



    }
    //********************************* Tools Choice window Update function ********************************************************************//
    void drawToolsMenu(int windowID)
    {


        // The selection is emptied on every tab switch. The colliders are set for this tab even
        // when the click closes it, so closing Ground still leaves ground colliders on and the
        // others off.
        if (GUI.Button(new Rect(0, 0, 100, 20), "Ground") )
        {
            emptySelection();

            isGroundVisible = !isGroundVisible;
            isCollectablesVisible = false;
            isDecorationVisible = false;
            isEnemiesVisible = false;
            isAirGroundVisible = false;
            isObstaclesVisible = false;
            isStuntsVisible = false;
            isNatureVisible = false;

            // Only the chosen category keeps colliders, so clicks can only hit its objects.
            GroundCollidersActivation(true);
            AirGroundCollidersActivation(false);
            EnemiesCollidersActivation(false);
            CollectablesCollidersActivation(false);
            DecorationCollidersActivation(false);
            StuntsCollidersActivation(false);
            ObstaclesCollidersActivation(false);
            NatureCollidersActivation(false);


            
        }
        if (GUI.Button(new Rect(101, 0, 100, 20), "Air Ground") )
        {

            emptySelection();
            isAirGroundVisible = !isAirGroundVisible;
            isGroundVisible = false;
            isCollectablesVisible = false;
            isDecorationVisible = false;
            isEnemiesVisible = false;
            isObstaclesVisible = false;
            isStuntsVisible = false;
            isNatureVisible = false;

            GroundCollidersActivation(false);
            AirGroundCollidersActivation(true);
            EnemiesCollidersActivation(false);
            CollectablesCollidersActivation(false);
            DecorationCollidersActivation(false);
            StuntsCollidersActivation(false);
            ObstaclesCollidersActivation(false);
            NatureCollidersActivation(false);

        }
     
        if (GUI.Button(new Rect(202, 0, 100, 20), "Enemies") )
        {

            emptySelection();
            isEnemiesVisible = !isEnemiesVisible;
            isDecorationVisible = false;
            isGroundVisible = false;
            isCollectablesVisible = false;
            isAirGroundVisible = false;
            isObstaclesVisible = false;
            isStuntsVisible = false;
            isNatureVisible = false;

            GroundCollidersActivation(false);
            AirGroundCollidersActivation(false);
            EnemiesCollidersActivation(true);
            CollectablesCollidersActivation(false);
            DecorationCollidersActivation(false);
            StuntsCollidersActivation(false);
            ObstaclesCollidersActivation(false);
            NatureCollidersActivation(false);

        }
        if (GUI.Button(new Rect(303, 0, 100, 20), "Collectables") )
        {
            emptySelection();
            isCollectablesVisible = !isCollectablesVisible;
            isDecorationVisible = false;
            isGroundVisible = false;
            isEnemiesVisible = false;
            isAirGroundVisible = false;
            isObstaclesVisible = false;
            isStuntsVisible = false;
            isNatureVisible = false;

            GroundCollidersActivation(false);
            AirGroundCollidersActivation(false);
            EnemiesCollidersActivation(false);
            CollectablesCollidersActivation(true);
            DecorationCollidersActivation(false);
            StuntsCollidersActivation(false);
            ObstaclesCollidersActivation(false);
            NatureCollidersActivation(false);
        }
        if (GUI.Button(new Rect(404, 0, 100, 20), "Decoration"))
        {
            emptySelection();
            isDecorationVisible = !isDecorationVisible;
            isCollectablesVisible = false;
            isEnemiesVisible = false;
            isGroundVisible = false;
            isAirGroundVisible = false;
            isObstaclesVisible = false;
            isStuntsVisible = false;
            isNatureVisible = false;

            GroundCollidersActivation(false);
            AirGroundCollidersActivation(false);
            EnemiesCollidersActivation(false);
            CollectablesCollidersActivation(false);
            DecorationCollidersActivation(true);
            StuntsCollidersActivation(false);
            ObstaclesCollidersActivation(false);
            NatureCollidersActivation(false);
        }
        if (GUI.Button(new Rect(505, 0, 100, 20), "Obstacles"))
        {
            emptySelection();
            isObstaclesVisible = !isObstaclesVisible;
            isDecorationVisible = false;
            isCollectablesVisible = false;
            isEnemiesVisible = false;
            isGroundVisible = false;
            isAirGroundVisible = false;
            isStuntsVisible = false;
            isNatureVisible = false;

            GroundCollidersActivation(false);
            AirGroundCollidersActivation(false);
            EnemiesCollidersActivation(false);
            CollectablesCollidersActivation(false);
            DecorationCollidersActivation(false);
            StuntsCollidersActivation(false);
            ObstaclesCollidersActivation(true);
            NatureCollidersActivation(false);
        }
        if (GUI.Button(new Rect(606, 0, 100, 20), "Stunts"))
        {
            emptySelection();
            isStuntsVisible = !isStuntsVisible;
            isObstaclesVisible = false;
            isDecorationVisible = false;
            isCollectablesVisible = false;
            isEnemiesVisible = false;
            isGroundVisible = false;
            isAirGroundVisible = false;
            isNatureVisible = false;

            GroundCollidersActivation(false);
            AirGroundCollidersActivation(false);
            EnemiesCollidersActivation(false);
            CollectablesCollidersActivation(false);
            DecorationCollidersActivation(false);
            StuntsCollidersActivation(true);
            ObstaclesCollidersActivation(false);
            NatureCollidersActivation(false);


        }

        if (GUI.Button(new Rect(707, 0, 100, 20), "Nature Element"))
        {
            emptySelection();
            isStuntsVisible = false;
            isObstaclesVisible = false;
            isDecorationVisible = false;
            isCollectablesVisible = false;
            isEnemiesVisible = false;
            isGroundVisible = false;
            isAirGroundVisible = false;
            isNatureVisible = !isNatureVisible;

            GroundCollidersActivation(false);
            AirGroundCollidersActivation(false);
            EnemiesCollidersActivation(false);
            CollectablesCollidersActivation(false);
            DecorationCollidersActivation(false);
            StuntsCollidersActivation(false);
            ObstaclesCollidersActivation(false);
            NatureCollidersActivation(true);
        }
    }
    //********************************* Load Level Window Update function ********************************************************************//
    void drawLoadMenu(int windowID)
    {


        // The folder is listed again on every GUI event while the window is open, so new files
        // show up at once.
        FileInfo[] levelsInMem = getLevelsList();
        int curY = 25;
        // 20 pixels per level plus 20: 12 levels give 260, taller than the 205-pixel view, so a
        // scroll bar appears.
        int scrollViewCurHeight = levelsInMem.Length*20;

        loadlvlScroll = GUI.BeginScrollView(new Rect(10, 20, 157, 205), loadlvlScroll, new Rect(10, 10, 140, scrollViewCurHeight+20));
        curY = 25;

        for (int i = 0; i < levelsInMem.Length; i++)
        {
            if (GUI.Button(new Rect(10, curY, 110, 20), levelsInMem[i].Name))
            {
                // recentRegionNumber keeps the region from before the load replaces it.
                rg1 = rg2 = rg3 = rg4 = rg5 = false;

                recentRegionNumber = regionNumber;

                loadLevel(levelsInMem[i].Name, true);
            }

            curY += 20;

        }

        GUI.EndScrollView();

        // Loads the file that autoSave keeps writing.
        if (GUI.Button(new Rect(7, 232, 155, 20), "Retrieve Last Backup"))
        {
            loadLevel("autoback-0", false);

        }


        // Runs on every pass of this window, so after a load the game type toggles follow the
        // loaded gameType.
        if (gameType == gameManager.gameTypes.timeBase)
            btn1 = setLevelType();
        if (gameType == gameManager.gameTypes.adventure)
            btn2 = setLevelType();
        if (gameType == gameManager.gameTypes.stunt)
            btn3 = setLevelType();
    }
    //********************************* Save Level Window Update function ********************************************************************//
    void drawSaveMenu(int windowsID)
    {
        GUI.Label(new Rect(10, 20, 120, 20), "Level Name: ");
        levelname = GUI.TextField(new Rect(10, 42, 180, 25), levelname, 25);
     
        // Without this ticked, saveLevel refuses to replace an existing file.
        overrideSave = GUI.Toggle(new Rect(10, 72, 180, 20), overrideSave, "Override/replace file");
        if (GUI.Button(new Rect(50, 110, 100, 20), "Save"))
        {
            saveLevel(levelname, overrideSave,true);
        }



    }
    //********************************* Message Window Update function ********************************************************************//
    void drawMsgMenu(int windowsID)
    {
        GUI.Label(new Rect(10, 20, 190, 140), msgLog);
        if (GUI.Button(new Rect(50, 160, 100, 25), "Ok, I got it"))
        {
            // The window is only drawn while the flag is set, so this always closes it.
            isDisplayMsg = !isDisplayMsg;
        }
    }

    //********************************* Save, auto-save and the levels list ********************************************************************//
    /// <summary>
    /// Writes the level, field for field in the order gameManager.loadLevel reads it, beside the
    /// packaged levels that loadLevel reads from. An existing file is only replaced when overwrite
    /// is set, through TryToDelete. showMessage is false for the silent auto-save.
    /// </summary>
    void saveLevel(string name, bool overwrite, bool showMessage)
    {
        dataStream myStream = new dataStream();
        myStream.setFileName(name, false);
        // An existing file is removed first when overwrite is set; the save stops with a message
        // if that removal fails or overwrite is not set.
        if (myStream.checkIfFileExists())
        {
            if (!overwrite)
            {
                displayError("\"" + name + "\" already exists. Tick Override/replace file to replace it.");
                return;
            }
            if (!TryToDelete(myStream.getFileName()))
            {
                displayError("\"" + name + "\" could not be replaced.");
                return;
            }
        }
        myStream.createFile();

        // Header: save version, game type as an int, name, region, the three DNA star thresholds,
        // starting ammo, health and boost.
        myStream.writeToFile(latestSaveVersion);
        myStream.writeToFile((int)gameType);
        myStream.writeToFile(levelName);
        myStream.writeToFile(regionNumber);
        myStream.writeToFile(DNA1Star);
        myStream.writeToFile(DNA2Star);
        myStream.writeToFile(DNA3Star);
        myStream.writeToFile(defaultMachineGunAmmo);
        myStream.writeToFile(defaultMissileAmmo);
        myStream.writeToFile(defaultTeslaAmmo);
        myStream.writeToFile(defaultHealth);
        myStream.writeToFile(defaultBoost);

        // The start and end lines are left out: every level makes its own.
        myStream.writeToFile(groundArray.Count - 2);
        // Indices 1 to Count-2: with five entries the count written is 3 and pieces 1, 2 and 3
        // follow.
        for (int i = 1; i < groundArray.Count - 1; i++)
        {
            GameObject obj = groundArray[i];
            string prefab = getPrefabName(obj);
            myStream.writeToFile(prefab);
            writeVector(myStream, obj.transform.position);
            // Every record's fields follow in a fixed order; extra fields appear only for certain
            // prefabs or components, so reading relies on the same tests.
            myStream.writeToFile(obj.GetComponent<Ground>().flipped);
            // Empty grounds and bridges keep the length set by hand in their right snap.
            if (prefab == "ground-Empty" || prefab == "ground-Bridge")
                writeVector(myStream, obj.transform.FindChild("rightSnap").position);
            // A bridge also records how many bridge elements its right snap holds.
            if (prefab == "ground-Bridge")
                myStream.writeToFile(obj.transform.FindChild("rightSnap").GetComponent<dragBridge>().BridgeElementsArray.Count);
            if (obj.GetComponent<BuildingBlock>() != null)
                myStream.writeToFile(obj.GetComponent<BuildingBlock>().floors);
        }

        // Air ground keeps every entry; it has no start or end pieces to skip.
        myStream.writeToFile(airArray.Count);
        foreach (GameObject obj in airArray)
        {
            myStream.writeToFile(getPrefabName(obj));
            writeVector(myStream, obj.transform.position);
            myStream.writeToFile(obj.GetComponent<Ground>().flipped);
            if (obj.GetComponent<BuildingBlock>() != null)
                myStream.writeToFile(obj.GetComponent<BuildingBlock>().floors);
        }

        // Each enemy: prefab, position, rotation, health, search radius, damage, then a type
        // number and that type's own fields.
        myStream.writeToFile(enemyArray.Count);
        foreach (GameObject obj in enemyArray)
        {
            Enemy enemy = obj.GetComponent<Enemy>();
            myStream.writeToFile(getPrefabName(obj));
            writeVector(myStream, obj.transform.position);
            writeRotation(myStream, obj.transform.rotation);
            myStream.writeToFile(enemy.health);
            myStream.writeToFile(enemy.searchRadius);
            myStream.writeToFile(enemy.damage);
            // The type number tells loadLevel which script's fields follow.
            if (enemy is BladeEnemy)
            {
                // The first matching type wins, so a class that derives from an earlier one in
                // this chain would be written under the earlier number; an unmatched Enemy gets 0
                // and no extra fields.
                myStream.writeToFile(1);
                myStream.writeToFile(((BladeEnemy)enemy).restTime);
            }
            else if (enemy is CactusEnemy)
            {
                CactusEnemy cactus = (CactusEnemy)enemy;
                myStream.writeToFile(2);
                myStream.writeToFile(cactus.bulletSpeed);
                myStream.writeToFile(cactus.shootingRatio);
                myStream.writeToFile(cactus.numberOfBullets);
                myStream.writeToFile(cactus.bulletSpread);
            }
            else if (enemy is DandelionEnemy)
            {
                DandelionEnemy dandelion = (DandelionEnemy)enemy;
                myStream.writeToFile(3);
                myStream.writeToFile(dandelion.bulletSpeed);
                myStream.writeToFile(dandelion.shootingRatio);
                myStream.writeToFile(dandelion.numberOfBullets);
                myStream.writeToFile(dandelion.bulletSpread);
            }
            else if (enemy is GrassEnemy)
                myStream.writeToFile(4);
            else if (enemy is ObstacleEnemy)
                myStream.writeToFile(5);
            else if (enemy is ZombieBirdEnemy)
            {
                myStream.writeToFile(6);
                myStream.writeToFile(((ZombieBirdEnemy)enemy).bulletSpeed);
            }
            else if (enemy is DrillerEnemy)
            {
                myStream.writeToFile(7);
                myStream.writeToFile(((DrillerEnemy)enemy).restTime);
            }
            else if (enemy is Cactus02Enemy)
            {
                Cactus02Enemy cactus02 = (Cactus02Enemy)enemy;
                myStream.writeToFile(8);
                myStream.writeToFile(cactus02.bulletSpeed);
                myStream.writeToFile(cactus02.shootingRatio);
                myStream.writeToFile(cactus02.numberOfBullets);
                myStream.writeToFile(cactus02.bulletSpread);
            }
            else if (enemy is DaboraEnemy)
            {
                myStream.writeToFile(9);
                myStream.writeToFile(((DaboraEnemy)enemy).restTime);
            }
            else
                myStream.writeToFile(0);
        }

        // Decoration is the only list that also keeps its scale.
        myStream.writeToFile(decorationArray.Count);
        foreach (GameObject obj in decorationArray)
        {
            myStream.writeToFile(getPrefabName(obj));
            writeVector(myStream, obj.transform.position);
            writeRotation(myStream, obj.transform.rotation);
            writeVector(myStream, obj.transform.localScale);
        }

        myStream.writeToFile(collectablesArray.Count);
        foreach (GameObject obj in collectablesArray)
        {
            myStream.writeToFile(getPrefabName(obj));
            writeVector(myStream, obj.transform.position);
            // Only the shared Collectible toAdd is kept, whatever the collectable's kind.
            myStream.writeToFile(obj.GetComponent<Collectible>().toAdd);
        }

        // Obstacles keep only position; stunts add rotation.
        myStream.writeToFile(obstaclesArray.Count);
        foreach (GameObject obj in obstaclesArray)
        {
            myStream.writeToFile(getPrefabName(obj));
            writeVector(myStream, obj.transform.position);
        }

        myStream.writeToFile(stuntsArray.Count);
        foreach (GameObject obj in stuntsArray)
        {
            myStream.writeToFile(getPrefabName(obj));
            writeVector(myStream, obj.transform.position);
            writeRotation(myStream, obj.transform.rotation);
        }

        // Nature elements go by the type code loadLevel makes them from: 1 wind, 2 sand storm,
        // 3 ice storm, 4 snowball, 5 stalactite, 6 slow ice or rubble. The sand storm has no
        // script of its own, so it is told by its name.
        myStream.writeToFile(natureArray.Count);
        foreach (GameObject obj in natureArray)
        {
            // Later checks overwrite earlier ones, so an object matching two would get the later
            // code; 0 when none match, and then only position and rotation follow.
            int type = 0;
            if (obj.GetComponent<WindForce>() != null) type = 1;
            if (obj.GetComponent<IceStorm>() != null) type = 3;
            if (getPrefabName(obj) == "SandStorm") type = 2;
            if (obj.GetComponent<Snowball>() != null) type = 4;
            if (obj.GetComponent<Stalactite>() != null) type = 5;
            if (obj.GetComponent<SlowIce>() != null) type = 6;
            myStream.writeToFile(type);
            // The force is cast to int, dropping any fraction: 12.7 is written as 12.
            if (type == 1)
                myStream.writeToFile((int)obj.GetComponent<WindForce>().force);
            if (type == 4)
            {
                Snowball snowball = obj.GetComponent<Snowball>();
                // The ice ball's offset is local, relative to its parent, unlike the world
                // position written last.
                writeVector(myStream, obj.transform.FindChild("IceBall").localPosition);
                myStream.writeToFile(snowball.damage);
                // The casts truncate toward zero: a push of -3.9 is written as -3.
                myStream.writeToFile((int)snowball.pushForce.x);
                myStream.writeToFile((int)snowball.pushForce.y);
                myStream.writeToFile((int)snowball.distanceToShake);
            }
            if (type == 5)
            {
                // A stalactite's length comes from its scale, written before its damage.
                writeVector(myStream, obj.transform.localScale);
                myStream.writeToFile(obj.GetComponent<Stalactite>().damage);
            }
            // Position and rotation end every nature record, after its type-specific fields.
            writeVector(myStream, obj.transform.position);
            writeRotation(myStream, obj.transform.rotation);
        }

        myStream.closeAfterEdit();

        // Only a manual save updates levelFileName, so the silent backup does not change the file
        // name shown in the main menu.
        if (showMessage)
        {
            levelFileName = name;
            displayError("Level saved as \"" + name + "\".");
        }
    }

    void writeVector(dataStream myStream, Vector3 v)
    {
        // Three floats in x, y, z order; the reader has to take them back in the same order.
        myStream.writeToFile(v.x);
        myStream.writeToFile(v.y);
        myStream.writeToFile(v.z);
    }

    void writeRotation(dataStream myStream, Quaternion q)
    {
        // Quaternion parts as four floats in x, y, z, w order.
        myStream.writeToFile(q.x);
        myStream.writeToFile(q.y);
        myStream.writeToFile(q.z);
        myStream.writeToFile(q.w);
    }

    /// <summary>
    /// A placed object is named after its prefab plus "_" and a counter (a duplicate adds
    /// "(Clone)" after that), so the prefab name is everything before the last "_".
    /// </summary>
    string getPrefabName(GameObject obj)
    {
        // "ground-Bridge_3" gives "ground-Bridge" and "Tree_2(Clone)" gives "Tree"; a prefab name
        // with its own "_" keeps it, since only the last one is cut, and a name without "_" is
        // returned whole.
        int end = obj.name.LastIndexOf('_');
        return end < 0 ? obj.name : obj.name.Substring(0, end);
    }

    /// <summary>
    /// Writes the backup "autoback-0" each time the timer passes the given seconds; the timer is
    /// started on the first call. Not while testing, since the test run changes the objects.
    /// </summary>
    void autoSave(int seconds, TimerClass saveTimer)
    {
        // The timer starts on the first frame that calls this.
        if (!saveTimer.isStarted())
            saveTimer.StartTimer();
        // Time keeps adding up during a test without a reset, so the first frame after a test of
        // over five seconds saves at once.
        if (!isTesting && saveTimer.getTotalInSeconds() >= seconds)
        {
            saveLevel("autoback-0", true, false);
            saveTimer.resetTimer();
        }
    }

    /// <summary>
    /// The saved levels (.wix) in the packaged assets folder that loadLevel reads, by name.
    /// </summary>
    FileInfo[] getLevelsList()
    {
        dataStream myStream = new dataStream();
        // Only the top folder's *.wix files are listed.
        FileInfo[] levels = new DirectoryInfo(myStream.getApplicationPath(false)).GetFiles("*.wix");
        // Ordinal order compares characters by code: "Level10" comes before "Level2", and capitals
        // before lower case.
        Array.Sort(levels, (a, b) => string.CompareOrdinal(a.Name, b.Name));
        return levels;
    }

    /// <summary>
    /// Clears the three game type toggles; the caller sets its own one back from the result.
    /// </summary>
    bool setLevelType()
    {
        btn1 = btn2 = btn3 = false;
        return true;
    }

    //********************************* Colliders of the layers ********************************************************************//
    // Only the open tab's objects keep their colliders, so a click can only pick that kind.
    void collidersActivation(List<GameObject> objs, bool active)
    {
        // The true argument includes colliders on inactive children; an empty list changes
        // nothing.
        foreach (GameObject obj in objs)
            foreach (Collider col in obj.GetComponentsInChildren<Collider>(true))
                col.enabled = active;
    }
    void GroundCollidersActivation(bool active) { collidersActivation(groundArray, active); }
    void AirGroundCollidersActivation(bool active) { collidersActivation(airArray, active); }
    void EnemiesCollidersActivation(bool active) { collidersActivation(enemyArray, active); }
    void CollectablesCollidersActivation(bool active) { collidersActivation(collectablesArray, active); }
    void DecorationCollidersActivation(bool active) { collidersActivation(decorationArray, active); }
    void StuntsCollidersActivation(bool active) { collidersActivation(stuntsArray, active); }
    void ObstaclesCollidersActivation(bool active) { collidersActivation(obstaclesArray, active); }
    void NatureCollidersActivation(bool active) { collidersActivation(natureArray, active); }

    /// <summary>
    /// The enemies' AI triggers follow the enemy tab like the rest of their colliders; this puts
    /// back any that the enemies' own scripts switched off in a test run.
    /// </summary>
    void enableTriggerColliders()
    {
        // Only trigger colliders are touched, and they are set on or off to match whether the
        // enemy tab is open.
        foreach (GameObject obj in enemyArray)
            foreach (Collider col in obj.GetComponentsInChildren<Collider>(true))
                if (col.isTrigger)
                    col.enabled = isEnemiesActive();
    }
}
