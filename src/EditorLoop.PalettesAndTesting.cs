using UnityEngine;
using System.Text.RegularExpressions;

public partial class EditorLoop : gameManager 
{
	/** draws the ground menu & select from it and creats objects */
	void drawGroundMenu(int windowID)
	{
		int gdWidth = groundObj.Count * 50;
		// Content width is 50 pixels per item plus a small margin, so the view scrolls sideways
		// once the icons no longer fit on screen.
		groundScroll = GUI.BeginScrollView(new Rect(10, 15, screenWidth - 20, 80), groundScroll, new Rect(10, 10, gdWidth + 3, 60));
		int iterate = 10;
		for (int i = 0; i<groundObj.Count; i++)
		{
			// RepeatButton reports true on every GUI event while held, so the creating() check is
			// what keeps one press from spawning a new object each frame.
			if (GUI.RepeatButton (new Rect (iterate, 22, 50, 50), groundObjTex [i]) && !creating()) 
			{
				creating (true);
				draging (true);
				Vector3 mouse = Input.mousePosition;
				// ScreenToWorldPoint needs a depth; using the main camera's distance from the
				// origin places the object on the z = 0 plane when that camera looks along z.
				mouse.z = Mathf.Abs(Camera.main.transform.position.z);
				Vector3 position_on_world = Camera.main.ScreenToWorldPoint (mouse);
				Quaternion rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
				creationtmp = GameObject.Instantiate (groundObj [i].gameObject, position_on_world, rotation) as GameObject;
				// Objects from this palette are flagged as non-air ground so they behave
				// differently from the air palette's platforms.
				creationtmp.GetComponent<Ground>().AirTypeGround = false;
				string tmp_Name = creationtmp.gameObject.name.ToString();
				// Instantiate names the copy after the prefab plus the 7-character "(Clone)"
				// suffix; dropping those 7 characters and appending createdElement gives each
				// placed object a distinct name, e.g. "Rock(Clone)" with counter 12 becomes
				// "Rock_12".
				tmp_Name = tmp_Name.Remove(creationtmp.gameObject.name.Length - 7,7);
				tmp_Name += "_" + createdElement;
				creationtmp.gameObject.name = tmp_Name;
				// The counter only grows, so names stay distinct even after objects are deleted;
				// resetting it could produce duplicate names.
				createdElement ++;
				setDragginType("ground");

				
			}
			iterate += 50;
		}
		
		GUI.EndScrollView();
		// DragWindow is called last so the palette buttons get the mouse first and the rest of the
		// window acts as a drag handle.
		GUI.DragWindow();
		
	}
	
	/** draws the air-ground menu & select from it and creats objects */
	void drawAirGroundMenu(int windowID)
	{
		int gdWidth = airObj.Count * 50;
		airgroundScroll = GUI.BeginScrollView(new Rect(10, 15, screenWidth - 20, 80), airgroundScroll, new Rect(10, 10, gdWidth + 3, 60));
		int iterate = 10;
		for (int i = 0; i<airObj.Count; i++)
		{
			if (GUI.RepeatButton (new Rect (iterate, 22, 50, 50), airObjTex [i]) && !creating()) 
			{
				creating (true);
				draging (true);
				Vector3 mouse = Input.mousePosition;
				mouse.z = Mathf.Abs(Camera.main.transform.position.z);
				Vector3 position_on_world = Camera.main.ScreenToWorldPoint (mouse);
				Quaternion rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
				creationtmp = GameObject.Instantiate (airObj [i].gameObject, position_on_world, rotation) as GameObject;
				string tmp_Name = creationtmp.gameObject.name.ToString();
				tmp_Name = tmp_Name.Remove(creationtmp.gameObject.name.Length - 7,7);
				tmp_Name += "_" + createdElement;
				creationtmp.gameObject.name = tmp_Name;
				createdElement ++;
				setDragginType("air");
				
			}
			
			iterate += 50;
		}
		
		GUI.EndScrollView();
		GUI.DragWindow();
	}
	
	
	/** draws the level proprties menu (update, back, exit, save, new ..etc) */
	void drawlvlProprtiesMenu(int windowID)
	{
		float startX = 10;
		float startY = 20;
		GUI.Label (new Rect (startX, startY, 100, 20), "Level Name");
		levelName = GUI.TextField(new Rect (startX, startY+15, 180, 20), levelName, 30);
		
		startY += 40;
		GUI.Label (new Rect (startX, startY, 100, 20), "Level Region");
		if(GUI.Toggle (new Rect ( startX, startY+20, 30, 20), rg1, "1"))
		{
			// setRegionType sets the region flags and the result is stored back in this toggle, so
			// only one region should stay selected.
			rg1 = setRegionType ();
			// The previous region is kept before regionNumber changes so refreshAssetsRegion can
			// tell which ground assets to swap out.
			recentRegionNumber = regionNumber; //save recent to update Ground Type
			regionNumber = 0;
			refreshAssetsRegion ();
		}
		if(GUI.Toggle (new Rect ( startX+30, startY+20, 30, 20), rg2, "2"))
		{
			rg2 = setRegionType ();
			recentRegionNumber = regionNumber; //save recent to update Ground Type
			regionNumber = 1;
			refreshAssetsRegion();
		}
		if(GUI.Toggle (new Rect ( startX+60, startY+20, 30, 20), rg3, "3"))
		{
			rg3 = setRegionType ();
			recentRegionNumber = regionNumber; //save recent to update Ground Type
			regionNumber = 2;
			refreshAssetsRegion();
		}
		if(GUI.Toggle (new Rect ( startX+90, startY+20, 30, 20), rg4, "4"))
		{
			rg4 = setRegionType ();
			recentRegionNumber = regionNumber; //save recent to update Ground Type
			regionNumber = 3;
			refreshAssetsRegion();
		}
		if(GUI.Toggle (new Rect ( startX+120, startY+20, 30, 20), rg5, "5"))
		{
			rg5 = setRegionType ();
			recentRegionNumber = regionNumber; //save recent to update Ground Type
			regionNumber = 4;
			refreshAssetsRegion();
		}
		
		
		startY += 50;
		GUI.Label (new Rect (startX, startY, 190, 20), "Needed Number of DNA to get:");
		GUI.Label (new Rect (startX, startY+15, 50, 20), "1 Star");
		str = DNA1Star.ToString ();
		// The field is limited to 8 characters, so the typed value stays well inside int range.
		str = GUI.TextField (new Rect ( startX, startY+32, 60, 20), str, 8);
		str = Regex.Replace (str, "[^0-9]",string.Empty);
		// When parsing fails, TryParse writes 0 into the field, so clearing the box sets the
		// threshold to 0 rather than keeping the old value.
		int.TryParse(str, out DNA1Star );
		GUI.Label (new Rect ( startX+60, startY+15, 50, 20),"2 Star");
		str = DNA2Star.ToString();
		str = GUI.TextField (new Rect ( startX+60, startY+32, 60, 20), str.ToString(), 8);
		str = Regex.Replace (str, "[^0-9]",string.Empty);
		int.TryParse(str, out DNA2Star );
		GUI.Label (new Rect ( startX+120, startY+15, 50, 20), "3 Star");
		str = DNA3Star.ToString();
		str = GUI.TextField (new Rect ( startX+120, startY+32, 60, 20), str, 8);
		str = Regex.Replace (str, "[^0-9]",string.Empty);
		int.TryParse(str, out DNA3Star );
		
		startY += 60;
		GUI.Label (new Rect (startX, startY, 180, 80), "Default Machine Gun Ammo");
		str = defaultMachineGunAmmo.ToString();
		str = GUI.TextField (new Rect ( startX, startY+17, 180, 20), str, 8);
		str = Regex.Replace (str, "[^0-9]",string.Empty);
		int.TryParse(str, out defaultMachineGunAmmo );
		
		startY += 38;
		GUI.Label (new Rect (startX, startY, 180, 80), "Default Missile Gun Ammo");
		str = defaultMissileAmmo.ToString();
		str = GUI.TextField (new Rect ( startX, startY+20, 180, 20), str, 8);
		str = Regex.Replace (str, "[^0-9]",string.Empty);
		int.TryParse(str, out defaultMissileAmmo );
		
		startY += 40;
		GUI.Label (new Rect (startX, startY, 180, 80), "Default Tesla Gun Ammo");
		str = defaultTeslaAmmo.ToString();
		str = GUI.TextField (new Rect ( startX, startY+20, 180, 20), str, 8);
		str = Regex.Replace (str, "[^0-9]",string.Empty);
		int.TryParse(str, out defaultTeslaAmmo );
		
		startY += 40;
		GUI.Label (new Rect (startX, startY, 180, 80), "Default Health");
		str = defaultHealth.ToString();
		str = GUI.TextField (new Rect ( startX, startY+20, 180, 20), str, 8);
		str = Regex.Replace (str, "[^0-9]",string.Empty);
		int.TryParse(str, out defaultHealth );
		
		startY += 40;
		GUI.Label (new Rect (startX, startY, 180, 80), "Default Boost");
		str = defaultBoost.ToString();
		str = GUI.TextField (new Rect ( startX, startY+20, 180, 20), str, 8);
		str = Regex.Replace (str, "[^0-9.]",string.Empty);
		float.TryParse(str, out defaultBoost );
		
		GUI.DragWindow ();
	}
	void drawCarProprtiesMenu(int windowID)
	{
		float startX = 10;
		float startY = 20;
		GUI.Label (new Rect (startX, startY, 100, 20), "Repair Meter Level");
		// The slider returns a float; truncating it to an int each frame keeps the level at whole
		// steps from 0 to 10.
		repairLvl = GUI.HorizontalSlider (new Rect (startX+5, startY+20, 100, 30), repairLvl, 0f, 10f);repairLvl = (int)repairLvl;
		GUI.Label (new Rect (startX+117, startY+20, 80, 20), repairLvl.ToString ());
		
		startY += 40;
		GUI.Label (new Rect (startX, startY, 100, 20), "Shield Level");
		shieldLvl = GUI.HorizontalSlider (new Rect (startX+5, startY+20, 100, 30), shieldLvl, 0f, 10f); shieldLvl = (int)shieldLvl;
		GUI.Label (new Rect (startX+117, startY+20, 80, 20), shieldLvl.ToString ());
		
		
		startY += 40;
		GUI.Label (new Rect (startX, startY, 100, 20), "Boost Level");
		// Boost level starts at 1, while every other upgrade slider starts at 0.
		boostLvl = GUI.HorizontalSlider (new Rect (startX+5, startY+20, 100, 30), boostLvl, 1f, 10f);boostLvl = (int)boostLvl;
		GUI.Label (new Rect (startX+117, startY+20, 80, 20), boostLvl.ToString ());
		
		////// Weapons selection part //////
		startY += 80;
		GUI.Label (new Rect (startX, startY, 130, 20), "Machine Gun Level");
		machinegunLvl = GUI.HorizontalSlider (new Rect (startX+5, startY+20, 100, 30), machinegunLvl, 0f, 10f);machinegunLvl = (int)machinegunLvl;
		GUI.Label (new Rect (startX+117, startY+20, 80, 20), machinegunLvl.ToString ());
		
		startY += 40;
		GUI.Label (new Rect (startX, startY, 130, 20), "Missile Level");
		missileLvl = GUI.HorizontalSlider (new Rect (startX+5, startY+20, 100, 30), missileLvl, 0f, 10f);missileLvl = (int)missileLvl;
		GUI.Label (new Rect (startX+117, startY+20, 80, 20), missileLvl.ToString ());
		
		startY += 40;
		GUI.Label (new Rect (startX, startY, 130, 20), "Tesla Level");
		teslaLvl = GUI.HorizontalSlider (new Rect (startX+5, startY+20, 100, 30), teslaLvl, 0f, 10f);teslaLvl = (int)teslaLvl;
		GUI.Label (new Rect (startX+117, startY+20, 80, 20), teslaLvl.ToString ());
		
		GUI.DragWindow ();
	}
	

	/// <summary>
	/// Decoration palette; the same drag-to-create flow as the ground menu, but guarded by
	/// notCreating, and its scroll view is 20 pixels narrower.
	/// </summary>
	void drawDecorationMenu(int windowID)
	{
		int gdWidth = decorationObj.Count * 50;
		treeScroll = GUI.BeginScrollView(new Rect(10, 15, screenWidth - 40, 80), treeScroll, new Rect(10, 10, gdWidth + 3, 60));
		int iterate = 10;
		for (int i = 0; i<decorationObj.Count; i++)
		{
			if (GUI.RepeatButton (new Rect (iterate, 22, 50, 50), decorationObjTex [i]) && notCreating) 
			{
				creating (true);
				draging (true);
				Vector3 mouse = Input.mousePosition;
				mouse.z = Mathf.Abs(Camera.main.transform.position.z);
				Vector3 position_on_world = Camera.main.ScreenToWorldPoint (mouse);
				Quaternion rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
				creationtmp = GameObject.Instantiate (decorationObj [i].gameObject, position_on_world, rotation) as GameObject;
				string tmp_Name = creationtmp.gameObject.name.ToString();
				tmp_Name = tmp_Name.Remove(creationtmp.gameObject.name.Length - 7,7);
				tmp_Name += "_" + createdElement;
				creationtmp.gameObject.name = tmp_Name;
				createdElement ++;
				setDragginType("decoration");
			}
			iterate += 50;
			
		}
		
		GUI.EndScrollView();
		GUI.DragWindow();
		
	}
	
	void drawCollectablesMenu(int windowID)
	{
		int gdWidth = collectablesObj.Count * 50;
		collScroll = GUI.BeginScrollView(new Rect(10, 15, screenWidth-20, 80), collScroll, new Rect(10, 10, gdWidth + 3, 60));
		int iterate = 10;
		for (int i = 0; i<collectablesObj.Count; i++)
		{
			if (GUI.RepeatButton (new Rect (iterate, 22, 50, 50), collectablesObjTex [i]) && notCreating) 
			{
				creating (true);
				draging (true);
				Vector3 mouse = Input.mousePosition;
				mouse.z = Mathf.Abs(Camera.main.transform.position.z);
				Vector3 position_on_world = Camera.main.ScreenToWorldPoint (mouse);
				Quaternion rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
				creationtmp = GameObject.Instantiate (collectablesObj [i].gameObject, position_on_world, rotation) as GameObject;
				string tmp_Name = creationtmp.gameObject.name.ToString();
				tmp_Name = tmp_Name.Remove(creationtmp.gameObject.name.Length - 7,7);
				tmp_Name += "_" + createdElement;
				creationtmp.gameObject.name = tmp_Name;
				createdElement ++;
				setDragginType("collectibles");
				
			}
			
			iterate += 50;
		}
		
		GUI.EndScrollView();
		GUI.DragWindow();
		
	}
	
	
	void drawEnemiesMenu(int windowID)
	{
		int gdWidth = enemiesObj.Count * 50;
		enemiesScroll = GUI.BeginScrollView(new Rect(10, 15, screenWidth-20, 80), enemiesScroll, new Rect(10, 10, gdWidth + 3, 60));
		
		int iterate = 10;
		for (int i = 0; i<enemiesObj.Count; i++)
		{
			if (GUI.RepeatButton (new Rect (iterate, 22, 50, 50), enemiesObjTex [i]) && notCreating) 
			{
				creating (true);
				draging (true);
				Vector3 mouse= Input.mousePosition;
				mouse.z = Mathf.Abs(Camera.main.transform.position.z);
				Vector3 position_on_world = Camera.main.ScreenToWorldPoint (mouse);
				// Enemies are spawned turned 180 degrees about y, unlike the other palettes, which
				// use no rotation.
				Quaternion rotation = Quaternion.Euler (new Vector3 (0, 180, 0));
				creationtmp = GameObject.Instantiate (enemiesObj [i].gameObject, position_on_world, rotation) as GameObject;
				string tmp_Name = creationtmp.gameObject.name.ToString();
				tmp_Name = tmp_Name.Remove(creationtmp.gameObject.name.Length - 7,7);
				tmp_Name += "_" + createdElement;
				creationtmp.gameObject.name = tmp_Name;
				createdElement ++;
				setDragginType("enemy");
			}
			// make the enemy flates on its value of z
			if(draging() && draggingType == "enemy")
			{
				// The enemy is held at its own PositionZValue depth instead of z = 0, so the
				// screen depth is the camera distance minus that value; e.g. camera at z = -20 and
				// value 5 gives a depth of 25.
				float enyPosZ = Mathf.Abs(creationtmp.GetComponent<Enemy>().PositionZValue);
				Vector3 mPosOnGround = new Vector3( Input.mousePosition.x , 
				                                   Input.mousePosition.y ,
				                                   Mathf.Abs( Camera.main.transform.position.z - enyPosZ ));
				Vector3 position_on_world =  Camera.main.ScreenToWorldPoint(mPosOnGround);
				creationtmp.transform.position = position_on_world;
			}

			iterate += 50;
			
		}
		
		GUI.EndScrollView();
		GUI.DragWindow();
		
	}
	void drawTestmenu ( int windowID )
	{
		if(GUI.Button(new Rect( 10, 30, 100, 20 ) , "Reset"))
		{
			resetCar ();
		}
		if(GUI.Button(new Rect( 10, 60, 100, 20 ) , "Stop"))
		{
			// Stop flips isTesting rather than clearing it, so it only ends the test run when a
			// test is in progress; the selection is cleared before testing stops.
			isTesting = !isTesting;
			emptySelection();
			stopTesting();
		}
		GUI.DragWindow();
	}

	/** clears the five region toggles; the caller sets its own one back from the result */
	bool setRegionType()
	{
		rg1 = rg2 = rg3 = rg4 = rg5 = false;
		return true;
	}

	/** narrows the palettes to the level's region and puts in that region's start and end lines */
	public void refreshAssetsRegion()
	{
		// The checked region toggle calls this on every pass, so it only acts when the region
		// changed or when a load asks for it.
		if (recentRegionNumber == regionNumber && !refreshAgainAssetsRegion)
			return;
		refreshAgainAssetsRegion = false;
		groundObj.Clear(); groundObjTex.Clear();
		airObj.Clear(); airObjTex.Clear();
		decorationObj.Clear(); decorationObjTex.Clear();
		enemiesObj.Clear(); enemiesObjTex.Clear();
		collectablesObj.Clear(); collectablesObjTex.Clear();
		obstaclesObj.Clear(); obstaclesObjTex.Clear();
		stuntsObj.Clear(); stuntsObjTex.Clear();
		natureObj.Clear(); natureObjTex.Clear();
		// The pieces placed between the lines stay; fillInInitArrays adds the new lines.
		var pieces = groundArray.GetRange(1, groundArray.Count - 2);
		Destroy(groundArray[0]);
		Destroy(groundArray[groundArray.Count - 1]);
		groundArray.Clear();
		fillInInitArrays(regionNumber);
		groundArray.InsertRange(1, pieces);
		refreshGroundsPosition();
	}

	/** makes the test car and starts the game's own loop on the level in place */
	void startTesting()
	{
		// OnGUI calls this on every pass while testing, and after Stop in the same pass; only the
		// first pass of a test starts it.
		if (isPlayerCreated || !isTesting)
			return;
		isPlayerCreated = true;
		// The car starts where GameLoop.setCar puts it, with the level's and the car panel's values.
		GameObject car = (GameObject)Instantiate(TheCars[regionNumber], new Vector3(groundArray[0].transform.position.x + 20, groundArray[0].transform.position.y + 5, 0), Quaternion.identity);
		car.tag = "Car"; // GameLoop finds the test car by this tag
		CarBody carScript = car.GetComponent<CarBody>();
		carScript.setMachineGunAmo(defaultMachineGunAmmo);
		carScript.setMissileGunAmo(defaultMissileAmmo);
		carScript.setTeslaGunAmo(defaultTeslaAmmo);
		carScript.setHealth(defaultHealth);
		carScript.SetBoostLevel((int)boostLvl);
		carScript.setCurrentBoost(defaultBoost);
		carScript.SetMachineGunLevel((int)machinegunLvl);
		carScript.SetMissileLevel((int)missileLvl);
		carScript.SetTeslaGunLevel((int)teslaLvl);
		carScript.setRepairRate(repairLvl);
		carScript.SetShieldLevel((int)shieldLvl);
		GetComponent<GameLoop>().enabled = true;
		GetComponent<GameLoop>()._Start();
		// The enemies start as the game's level start starts them. A start scales an enemy's health
		// by 10, a bird flies off and a cactus turns to the car, so the level's own values are kept for Stop.
		testEnemyHealth.Clear();
		testEnemyPosition.Clear();
		testEnemyRotation.Clear();
		foreach (GameObject enemy in enemyArray)
		{
			testEnemyHealth.Add(enemy.GetComponent<Enemy>().health);
			testEnemyPosition.Add(enemy.transform.position);
			testEnemyRotation.Add(enemy.transform.rotation);
		}
		GetComponent<GameLoop>().reactivateAllEnemies();
		// Bird flocks take their places from their Start, and a placed piece has moved since: Stop
		// puts them back where the Test found them.
		testBirdPosition.Clear();
		foreach (GameObject flock in GameObject.FindGameObjectsWithTag("BirdFlocks"))
			foreach (GameObject bird in flock.GetComponent<BirdFlock>().birds)
				testBirdPosition.Add(bird.transform.position);
	}

	/** ends the test run and comes back to editing */
	void stopTesting()
	{
		GameLoop gameLoop = GetComponent<GameLoop>();
		gameLoop.removeAllBullets();
		gameLoop.mainmusic_Source.Stop();
		gameLoop.enabled = false;
		Destroy(Globals.instance.car);
		isPlayerCreated = false;
		// The test's sky and HUD go, and the camera is back where editing started.
		Destroy(GameObject.Find("bg"));
		GameObject.FindGameObjectWithTag("HUDCamera").camera.enabled = false;
		Camera.main.transform.position = cameraInitPos;
		Time.timeScale = 1;
		// Enemies killed in the run come back, with the health and place the level gave them.
		for (int i = 0; i < enemyArray.Count; i++)
		{
			enemyArray[i].GetComponent<Enemy>().reactivateEnemy();
			enemyArray[i].GetComponent<Enemy>().health = testEnemyHealth[i];
			enemyArray[i].transform.position = testEnemyPosition[i];
			enemyArray[i].transform.rotation = testEnemyRotation[i];
		}
		// Falling ground and bird flocks go back as the game's restart puts them back.
		foreach (GameObject falling in GameObject.FindGameObjectsWithTag("FallingGround"))
			foreach (CollapsableGround tile in falling.GetComponentsInChildren<CollapsableGround>())
				tile.reset();
		int b = 0;
		foreach (GameObject flock in GameObject.FindGameObjectsWithTag("BirdFlocks"))
		{
			flock.GetComponent<BirdFlock>().reset();
			foreach (GameObject bird in flock.GetComponent<BirdFlock>().birds)
				bird.transform.position = testBirdPosition[b++];
		}
		// The Test button switched every layer's colliders on; only the open tab's stay on.
		GroundCollidersActivation(isGroundActive());
		AirGroundCollidersActivation(isAirGroundActive());
		EnemiesCollidersActivation(isEnemiesActive());
		CollectablesCollidersActivation(isCollectablesActive());
		DecorationCollidersActivation(isDecorationActive());
		StuntsCollidersActivation(isStuntsActive());
		ObstaclesCollidersActivation(isObstaclesActive());
		NatureCollidersActivation(isNatureActive());
	}

	/** puts the test car back at its start, standing still */
	void resetCar()
	{
		Globals.instance.carScript.resetCar(groundArray[0].transform.position.x + 20, groundArray[0].transform.position.y + 5, 0);
	}
}

/*************************** End Part Of Tesing Menu ****************************************************/
