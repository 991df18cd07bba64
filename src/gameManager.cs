/*
 * Keeps the prefab palettes and the placed instances of a level, and rebuilds a level from a saved
 * stream. fillInInitArrays loads every prefab for one region into category lists with matching
 * thumbnails and places the start and end lines; loadLevel then clears everything between those
 * two, reads the file section by section and instantiates each entry from the prefab with the same
 * name. Ground pieces form an ordered chain in groundArray whose first and last entries are the
 * start and end lines, and refreshGroundsPosition snaps each piece onto the previous piece's right
 * snap. createdElement is a counter shared by every loader that gives each instance a distinct
 * name suffix, which hideBlackDots and getObjectArray then rely on through object names. The
 * remaining methods measure the placed pieces and frame a camera around objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class gameManager : MonoBehaviour {

	/// <summary>
	/// Region index used to pick prefabs and start and end pieces; loadLevel overwrites it from the
	/// file. fillInInitArrays takes a parameter of the same name that hides this field, so that
	/// method leaves it unchanged.
	/// </summary>
	public int regionNumber = 0;


	/// <summary>
	/// race is given the value of timeBase, so both names equal 0; a loaded 0 compares equal to
	/// either and the two cannot be told apart.
	/// </summary>
	public enum gameTypes {timeBase, adventure, stunt, race = timeBase}
	/// <summary>
	/// loadLevel overwrites this from the int stored right after the version string.
	/// </summary>
	public gameTypes gameType = gameTypes.adventure;

	//the author must save the levelName, the levelFile Name, and the type
	protected string levelName = "none";
	/// <summary>
	/// loadLevel sets this to the name it is given before checking the version, so it changes even
	/// when the file is then rejected.
	/// </summary>
	protected string levelFileName = "*.wix";
	
	/// <summary>
	/// DNA1Star, DNA2Star and DNA3Star keep these defaults only until loadLevel reads the three
	/// values, in that order, right after the region.
	/// </summary>
	protected int DNA1Star = 10;
	
	protected int DNA2Star = 20;
	
	protected int DNA3Star = 30;
	
	protected float boostLvl = 1.0f;
	
	protected int defaultHealth = 100;
	
	protected float defaultBoost = 100.0f;

	/// <summary>
	/// loadLevel reads a file only when its first string equals this one character for character.
	/// </summary>
	public string latestSaveVersion = "1.0.4";
	
	public GameObject[] TheSky ;

	
	protected bool isTesting = false;
	

	/// <summary>
	/// loadLevel clears this only after a complete read, never on the early return.
	/// </summary>
	protected bool isLoadclicked = false;

	
    protected bool isCameraPerspective = false;

	
	/// <summary>
	/// loadLevel resets it to 0, and each loader appends it after '_' to the instance name, so the
	/// third object made in a load ends in _2.
	/// </summary>
	public int createdElement = 0; //increases by one every time an element is created
	
	/// <summary>
	/// After a load this holds the same int as regionNumber.
	/// </summary>
	protected int levelRegion;
	protected float repairLvl;
	protected float shieldLvl;
	protected float machinegunLvl;
	protected float missileLvl;
	protected float teslaLvl;
	
	protected int defaultMachineGunAmmo;
	protected int defaultMissileAmmo;
	protected int defaultTeslaAmmo;
	
	/// <summary>
	/// The *Obj lists are the palette of prefabs that fillInInitArrays fills for one region; each
	/// *ObjTex list holds the thumbnail at the same index as its prefab, so the two are always
	/// added to together.
	/// </summary>
	public List <GameObject> groundObj = new List<GameObject>(); //Array for all ground pieces
	public List <Texture> groundObjTex = new List<Texture>();//Array for the buttons of all ground pieces
	
	public List <GameObject> airObj = new List<GameObject>();
	public List <Texture> airObjTex= new List<Texture>();

	public List <GameObject> decorationObj = new List<GameObject>();
	public List <Texture> decorationObjTex = new List<Texture>();
	
	public List <GameObject> enemiesObj = new List<GameObject>();
	public List <Texture> enemiesObjTex = new List<Texture>();
	
	public List <GameObject> collectablesObj = new List<GameObject>();
	public List <Texture> collectablesObjTex = new List<Texture>();
	
	public List <GameObject> obstaclesObj = new List<GameObject>();
	public List <Texture> obstaclesObjTex = new List<Texture>();

	public List <GameObject> stuntsObj = new List<GameObject>();
	public List <Texture> stuntsObjTex = new List<Texture>();

	public List <GameObject> natureObj = new List<GameObject>();
	public List <Texture> natureObjTex = new List<Texture>();
	
	
	
	/// <summary>
	/// The *Array lists hold the instances placed in the scene. groundArray is ordered: index 0 is
	/// the start line, the last entry is the end line, and loaded pieces sit between them.
	/// </summary>
	public List <GameObject> groundArray = new List<GameObject>(); //Ground pieces on the Level
	public List <GameObject> airArray = new List<GameObject>(); //Air pieces on the Level
	public List <GameObject> enemyArray = new List<GameObject>();
	public List <GameObject> decorationArray = new List<GameObject>();
	public List <GameObject> collectablesArray = new List<GameObject>();
	public List <GameObject> obstaclesArray = new List<GameObject>();
	public List <GameObject> stuntsArray = new List<GameObject>();
	
	public List <GameObject> natureArray = new List<GameObject>();
	

	public bool Testing()
	{
		return isTesting;
	}

	public int getDNA1Star()
	{
		return DNA1Star;
	}

	public int getDNA2Star()
	{
		return DNA2Star;
	}
	
	public int getDNA3Star()
	{
		return DNA3Star;
	}
	
	/// <summary>
	/// Distance along x from the first ground entry's pivot to the last one's, i.e. start line to
	/// end line; with the start at x 0 and the end at x 120 it returns 120. An empty groundArray
	/// makes the indexer throw ArgumentOutOfRangeException.
	/// </summary>
	public float getLevelWidth()
	{
		return	groundArray[groundArray.Count-1].transform.position.x - groundArray[0].transform.position.x;
	}
	

	
	
	/// <summary>
	/// Fixed at 0, whatever pieces are placed.
	/// </summary>
	public float getMinX()
	{
		return 0.0f;
	}
	
	/// <summary>
	/// For each ground and air piece it takes the larger x of the pivot and the rightSnap child,
	/// and keeps the largest. Because xmax starts at 0 the result is never below 0: pieces reaching
	/// only x -8 and -3 give 0. Every piece in both lists needs a child named rightSnap, or
	/// FindChild returns null and reading its position throws.
	/// </summary>
	public float getMaxX()
	{	
		float xmax = 0.0f;
		
		foreach(GameObject obj in groundArray)
		{
			float xaxis=  obj.transform.position.x;
			float xaxis2 =  (obj.transform.FindChild("rightSnap")).position.x;
			
			float pieceMaxX = (xaxis > xaxis2)? xaxis : xaxis2;
			
			if(xmax <pieceMaxX)
			{
				xmax = pieceMaxX;
			}
		}
		
		
		foreach(GameObject obj in airArray)
		{
			float xaxis=  obj.transform.position.x;
			float xaxis2 =  (obj.transform.FindChild("rightSnap")).position.x;
			
			float pieceMaxX = (xaxis > xaxis2)? xaxis : xaxis2;
			
			if(xmax <pieceMaxX)
			{
				xmax = pieceMaxX;
			}
		}
		
		return xmax;
	}
	
	/// <summary>
	/// Mirrors getMaxX with the smaller y of pivot and rightSnap. minValue starts at 0, so the
	/// result is never above 0: pieces at y 2 and 5 give 0, while one reaching -1.5 gives -1.5.
	/// leftSnap is not consulted.
	/// </summary>
	public float getMinY()
	{	
		float minValue = 0.0f;
		
		foreach(GameObject obj in groundArray)
		{
			float yaxis=  obj.transform.position.y;
			float yaxis2 =  (obj.transform.FindChild("rightSnap")).position.y;		
			
			float pieceMinY = (yaxis < yaxis2)? yaxis : yaxis2;
			
			
			if(minValue > pieceMinY)
			{
				minValue = pieceMinY;
			}
		}
		
		
		foreach(GameObject obj in airArray)
		{
			float yaxis=  obj.transform.position.y;
			float yaxis2 =  (obj.transform.FindChild("rightSnap")).position.y;
			
			float pieceMinY = (yaxis < yaxis2)? yaxis : yaxis2;
			
			if(minValue > pieceMinY)
			{
				minValue = pieceMinY;
			}
		}
		
		return minValue;
	}
	
	/// <summary>
	/// Largest y of pivot and rightSnap over ground and air pieces, floored at 0 the same way:
	/// pieces at y -2 and -4 give 0.
	/// </summary>
	public float getMaxY()
	{
		float yMax = 0.0f;
		foreach(GameObject obj in groundArray)
		{
			float yaxis=  obj.transform.position.y;
			float yaxis2 =  (obj.transform.FindChild("rightSnap")).position.y;
			float pieceMaxY = (yaxis > yaxis2)? yaxis : yaxis2;
			
			if(yMax <pieceMaxY)
			{
				yMax = pieceMaxY;
			}
		}
		
		foreach(GameObject obj in airArray)
		{
			float yaxis=  obj.transform.position.y;
			float yaxis2 =  (obj.transform.FindChild("rightSnap")).position.y;
			
			float pieceMaxY = (yaxis > yaxis2)? yaxis : yaxis2;
			
			if(yMax <pieceMaxY)
			{
				yMax = pieceMaxY;
			}
		}
		
		return yMax;
	}

	/// <summary>
	/// Sets the main camera to orthographic when isCameraPerspective is false and to perspective
	/// otherwise; it has to be called again after that flag changes for the camera to follow.
	/// </summary>
	protected void cameraType()
	{
		if(isCameraPerspective==false)
		{	
			Camera.main.orthographic = true;
			
		}
		else
		{
			Camera.main.orthographic = false;
		}
		
	}
	   	
	/// <summary>
	/// Destroys every placed instance except the first and last ground entries. RemoveRange needs
	/// groundArray to hold at least those two; with fewer, its count argument is negative and it
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	public void clearLevel()
	{
		
		//the start and end points are kept
		for(int i=1; i< groundArray.Count -1; i++)
		{
			// Destroy takes effect later in the frame, while the list is trimmed right away, so no
			// list holds these references once this method returns.
			Destroy (groundArray[i].gameObject);
			
		}
		groundArray.RemoveRange (1,groundArray.Count-2); //the ground array starts from position 1 because we want to keep the start and end points
		// With only the start and end left, this snaps the end line directly onto the start line's
		// rightSnap.
		refreshGroundsPosition();
		
		for(int i=0; i< enemyArray.Count; i++)
		{
			Destroy (enemyArray[i].gameObject);
		}
		enemyArray.Clear();
		
		for(int i=0; i< decorationArray.Count; i++)
		{
			Destroy (decorationArray[i].gameObject);
		}
		decorationArray.Clear();
		
		for(int i=0; i< airArray.Count; i++)
		{
			Destroy (airArray[i].gameObject);
		}
		airArray.Clear();
		
		for(int i=0; i< collectablesArray.Count; i++)
		{
			Destroy(collectablesArray[i].gameObject);
		}
		collectablesArray.Clear();
		
		for(int i=0; i< obstaclesArray.Count; i++)
		{
			Destroy (obstaclesArray[i].gameObject);
		}
		obstaclesArray.Clear();
		
		for(int i=0; i< stuntsArray.Count; i++)
		{
			Destroy (stuntsArray[i].gameObject);
		}
		stuntsArray.Clear();
		
		for(int i=0; i<natureArray.Count; i++)
		{
			Destroy (natureArray[i].gameObject);
		}
		natureArray.Clear();
		
	}
	
	
	protected void loadLevel(string name, bool isInEditor=false)
	{
		// Reset before anything is created so the suffixes of this load start at _0.
		createdElement = 0; //reinitializing the number of elements
		clearLevel(); //clear level to get a fresh start
		
		// Fields are read strictly in the order they were written; each section below starts with
		// an int count, and any read that is skipped or repeated shifts every value after it.
		dataStream myStream = new dataStream();
		myStream.openToReadFromAPK(name);
		
		
		levelFileName = name;
		
		//We now need to check if the version of the file is the same as the version of the game
		//otherwise we won't be able to read parameters accurately and the level wont work
		string fileVersion = myStream.readString();
		// Closes the stream and returns without reading any further. A version that does not
		// match exactly means the level stays empty and isLoadclicked is left unchanged.
		if(fileVersion != latestSaveVersion)
		{
			myStream.closeAfterReadFromAPK();
			return;
		}

		// The int is cast without a range check; a value other than 0, 1 or 2 becomes a gameTypes
		// value with no name.
		gameType = (gameManager.gameTypes)myStream.readInt();
		levelName = myStream.readString();
		
		regionNumber = levelRegion = myStream.readInt();
		
		
		
		// Needs an object named MainLoop in the scene even when isInEditor is false; if it is
		// missing, Find returns null and reading .gameObject throws.
		GameObject mainLoopObj = GameObject.Find("MainLoop").gameObject;
		
		//if the level is loaded in the editor we need to load the appropriate set of objects
		if(isInEditor == true)
		{
			// Regions 0 to 4 set rg1 to rg5; any other value sets no flag, but the refresh below
			// still runs. All of this happens before the first object entry is read.
			if(regionNumber == 0)
			{
				mainLoopObj.GetComponent<EditorLoop>().rg1 = true;
			}
			if(regionNumber == 1)
			{
				mainLoopObj.GetComponent<EditorLoop>().rg2 = true;
			}
			if(regionNumber == 2)
			{
				mainLoopObj.GetComponent<EditorLoop>().rg3 = true;
			}
			if(regionNumber == 3)
			{
				mainLoopObj.GetComponent<EditorLoop>().rg4 = true;
			}
			if(regionNumber == 4)
			{
				mainLoopObj.GetComponent<EditorLoop>().rg5 = true;
			}
			mainLoopObj.GetComponent<EditorLoop>().refreshAgainAssetsRegion = true;
			mainLoopObj.GetComponent<EditorLoop>().refreshAssetsRegion();
		}
		print("the type of this level is: "+levelRegion);
		
		// After the region come the three star thresholds, the three default ammo counts and
		// health as ints, then boost as a float.
		DNA1Star = myStream.readInt();
		
		DNA2Star = myStream.readInt();
		DNA3Star = myStream.readInt();
		defaultMachineGunAmmo = myStream.readInt();

		defaultMissileAmmo = myStream.readInt();

		defaultTeslaAmmo = myStream.readInt();

		defaultHealth = myStream.readInt();

		defaultBoost = myStream.readFloat();

	
		// Ground section: each entry holds a name, three position floats and a flip bool, followed
		// by extras that depend on the matched prefab.
		int listSize;
		listSize = myStream.readInt();
		GameObject objectToCopy;
		string virginName = null;
		Quaternion objectQuaternion = Quaternion.Euler(new Vector3(0,0,0));

		// Starts at 1 so pieces go in after the start line at index 0. Each insert pushes the end
		// line back one slot, so it stays last, and file order is kept: the first piece lands at 1
		// and the second at 2.
		int nomberOfLoadedObject = 1; // this variable is to add an object to the ground array at a right place
		
		for(int j=0; j< listSize ; j++)
		{
			levelGround savedGround = new levelGround();
			
			//Reading the full name of the object
			savedGround.fullName = myStream.readString();
			
			
			savedGround.posX = myStream.readFloat();	
			savedGround.posY = myStream.readFloat();	
			savedGround.posZ = myStream.readFloat();	
			savedGround.flipped = myStream.readBool();
			
			// The extras below are read only inside a match, so each name in the file must equal a
			// groundObj prefab name. An unmatched name leaves its extras in the stream, and a name
			// shared by two prefabs instantiates it twice and reads the extras twice.
			for(int i=0; i<groundObj.Count; i++)
			{	
				if ((groundObj[i].gameObject).name == savedGround.fullName)
				{
					objectToCopy = (GameObject)Instantiate(groundObj[i].gameObject, 
					                                       new Vector3(savedGround.posX, savedGround.posY, savedGround.posZ), objectQuaternion);

					// An empty piece stores the world position of its rightSnap as three more
					// floats, which sets how far the next piece starts.
					if(savedGround.fullName == "ground-Empty")
					{
						objectToCopy.transform.FindChild("rightSnap").position = new Vector3(myStream.readFloat(), myStream.readFloat(), myStream.readFloat());
					}

					
					// The int after the three snap floats still has to be read to keep the stream
					// aligned; the bridge is then built from the snap's new position.
					if(savedGround.fullName == "ground-Bridge") // if this is the bridge we need to get the position of its Snap and generate a bridge accordingly
					{
						GameObject tempSnap = objectToCopy.transform.FindChild("rightSnap").gameObject;
						
						tempSnap.transform.position = new Vector3(myStream.readFloat(), myStream.readFloat(), myStream.readFloat());
						int bridgeElementCount = myStream.readInt(); // this value is read but not used
						tempSnap.GetComponent<dragBridge>().generateBridge();
					}
					
					// Any prefab with a BuildingBlock, bridge or not, carries one more int for its
					// floors, read after the snap fields.
					if(objectToCopy.GetComponent<BuildingBlock>() != null)
					{
						objectToCopy.GetComponent<BuildingBlock>().floors = myStream.readInt();
						objectToCopy.GetComponent<BuildingBlock>().refreshBuildingBlocks();
					}
					
					groundArray.Insert(nomberOfLoadedObject,objectToCopy);
					nomberOfLoadedObject++;
					// The snap-to-snap distances are measured before anything moves. The mesh and
					// rightSnap are turned 180 degrees about the vertical, with rightSnap also
					// swung round the pivot; then the mesh and both snaps are shifted by (dx, -dy)
					// along their own axes. Finally the two snap positions are swapped, so
					// leftSnap is still the one refreshGroundsPosition joins to the previous
					// piece.
					if(savedGround.flipped == true)
					{
						Vector3 v3_rightSnap = objectToCopy.transform.FindChild("rightSnap").position;
						Vector3 v3_leftSnap = objectToCopy.transform.FindChild("leftSnap").position;
						
						float xDistanceBetweenSnaps = v3_rightSnap.x- v3_leftSnap.x;
						float yDistanceBetweenSnaps = v3_rightSnap.y- v3_leftSnap.y;
						
						objectToCopy.transform.FindChild("mesh").Rotate(new Vector3(0 , 180 , 0), Space.World);
						
						objectToCopy.transform.FindChild("rightSnap").RotateAround(objectToCopy.transform.position, Vector3.up, 180);
						objectToCopy.transform.FindChild("rightSnap").Rotate(new Vector3(0 , 180 , 0), Space.World);
						
						
						objectToCopy.transform.FindChild("mesh").Translate(new Vector3(xDistanceBetweenSnaps,-yDistanceBetweenSnaps,0));
						objectToCopy.transform.FindChild("rightSnap").Translate(new Vector3(xDistanceBetweenSnaps,-yDistanceBetweenSnaps,0));
						objectToCopy.transform.FindChild("leftSnap").Translate(new Vector3(xDistanceBetweenSnaps,-yDistanceBetweenSnaps,0));
						
						v3_rightSnap = objectToCopy.transform.FindChild("rightSnap").position;
						v3_leftSnap = objectToCopy.transform.FindChild("leftSnap").position;
						
						objectToCopy.transform.FindChild("rightSnap").position = v3_leftSnap;
						objectToCopy.transform.FindChild("leftSnap").position = v3_rightSnap;
						
						// Toggled rather than set, so it inverts whatever value the prefab already
						// carries; the prefab must have a Ground component.
						objectToCopy.GetComponent<Ground>().flipped = !(objectToCopy.GetComponent<Ground>().flipped);
					}
					// The fifth object made in this load from ground-Empty becomes ground-Empty_4;
					// hideBlackDots splits on '_' to recover the prefab name.
					objectToCopy.gameObject.name = savedGround.fullName + "_" + createdElement;
					createdElement++; //increases by one every time an element is created

				}
			}
			
			savedGround = null;
		}
		
		//Reading air ground
		listSize = myStream.readInt();
		
		// Air section: the same name, position and flip fields as ground entries, but with no
		// Empty or Bridge extras, only the BuildingBlock floors int. Air pieces are appended
		// rather than chained, so refreshGroundsPosition never moves them.
		for(int i=0; i<listSize; i++)
		{
			virginName = myStream.readString();
			Vector3 objectPosition = new Vector3(myStream.readFloat(), myStream.readFloat(), myStream.readFloat());
			bool flipped = myStream.readBool();
			
			for(int j=0; j<airObj.Count; j++)
			{	
				if ((airObj[j].gameObject).name == virginName)
				{
					objectQuaternion = Quaternion.Euler(new Vector3(0,0,0));
					objectToCopy = (GameObject)Instantiate(airObj[j].gameObject, 
					                                       objectPosition, objectQuaternion);
					if(objectToCopy.GetComponent<BuildingBlock>() != null)
					{
						objectToCopy.GetComponent<BuildingBlock>().floors = myStream.readInt();
						objectToCopy.GetComponent<BuildingBlock>().refreshBuildingBlocks();
					}
					
					airArray.Add(objectToCopy);
					// Same flip steps as for ground pieces, including the snap swap and the toggle
					// of Ground.flipped.
					if(flipped == true)
					{
						Vector3 v3_rightSnap = objectToCopy.transform.FindChild("rightSnap").position;
						Vector3 v3_leftSnap = objectToCopy.transform.FindChild("leftSnap").position;
						
						float xDistanceBetweenSnaps = v3_rightSnap.x- v3_leftSnap.x;
						float yDistanceBetweenSnaps = v3_rightSnap.y- v3_leftSnap.y;
						
						objectToCopy.transform.FindChild("mesh").Rotate(new Vector3(0 , 180 , 0), Space.World);
						
						objectToCopy.transform.FindChild("rightSnap").RotateAround(objectToCopy.transform.position, Vector3.up, 180);
						objectToCopy.transform.FindChild("rightSnap").Rotate(new Vector3(0 , 180 , 0), Space.World);
						
						
						objectToCopy.transform.FindChild("mesh").Translate(new Vector3(xDistanceBetweenSnaps,-yDistanceBetweenSnaps,0));
						objectToCopy.transform.FindChild("rightSnap").Translate(new Vector3(xDistanceBetweenSnaps,-yDistanceBetweenSnaps,0));
						objectToCopy.transform.FindChild("leftSnap").Translate(new Vector3(xDistanceBetweenSnaps,-yDistanceBetweenSnaps,0));
						
						v3_rightSnap = objectToCopy.transform.FindChild("rightSnap").position;
						v3_leftSnap = objectToCopy.transform.FindChild("leftSnap").position;
						
						objectToCopy.transform.FindChild("rightSnap").position = v3_leftSnap;
						objectToCopy.transform.FindChild("leftSnap").position = v3_rightSnap;
						
						objectToCopy.GetComponent<Ground>().flipped = !(objectToCopy.GetComponent<Ground>().flipped);
					}
					objectToCopy.gameObject.name = virginName + "_" + createdElement;
					createdElement++;
				}
			}
		}
		
		
		
		//Reading enemy
		listSize = myStream.readInt();
		print("the size of the enemy list is: "+ listSize);
		// Enemy section: name and position come first; the rotation, health, search radius, damage
		// and kind code are read only when the name matches a prefab.
		for(int i=0; i<listSize; i++)
		{
			virginName = myStream.readString();
			print("the loaded enemy name is: "+ virginName);
			
			Vector3 objectPosition = new Vector3(myStream.readFloat(), myStream.readFloat(), myStream.readFloat());
			
			for(int j=0; j<enemiesObj.Count; j++)
			{	
				if ((enemiesObj[j].gameObject).name == virginName)
				{
					// Built directly from the four stored components in x, y, z, w order.
					Quaternion objectRot = new Quaternion(	myStream.readFloat(),myStream.readFloat(),myStream.readFloat(),myStream.readFloat());
					
					objectToCopy = (GameObject)Instantiate(enemiesObj[j].gameObject, objectPosition, objectRot);
					enemyArray.Add(objectToCopy);
					objectToCopy.gameObject.name = virginName + "_" + createdElement;
					
					int health = myStream.readInt();
				 	float searchRadius = myStream.readFloat();
					int damage = myStream.readInt();
					// n picks which enemy component receives the values and which extras follow:
					// 1, 7 and 9 add a rest time float; 2, 3 and 8 add bullet speed and shooting
					// ratio floats, then bullet count and spread ints; 6 adds bullet speed; 4 and
					// 5 add nothing. Any other code reads no extras and sets no component. Each
					// branch needs the prefab to carry that component.
					int n = myStream.readInt();
					if(n == 1)
					{
						objectToCopy.GetComponent<BladeEnemy>().health = health;
						objectToCopy.GetComponent<BladeEnemy>().searchRadius = searchRadius; 
						objectToCopy.GetComponent<BladeEnemy>().damage = damage; 
						
						objectToCopy.GetComponent<BladeEnemy>().restTime = myStream.readFloat();
					}
					if(n == 2)
					{
						objectToCopy.GetComponent<CactusEnemy>().health = health;
						objectToCopy.GetComponent<CactusEnemy>().searchRadius = searchRadius; 
						objectToCopy.GetComponent<CactusEnemy>().damage = damage; 
						
						objectToCopy.GetComponent<CactusEnemy>().bulletSpeed = myStream.readFloat();
						
						objectToCopy.GetComponent<CactusEnemy>().shootingRatio = myStream.readFloat();
						objectToCopy.GetComponent<CactusEnemy>().numberOfBullets = myStream.readInt();
						objectToCopy.GetComponent<CactusEnemy>().bulletSpread = myStream.readInt();
					}
					
					if(n == 3)
					{
						objectToCopy.GetComponent<DandelionEnemy>().health = health;
						objectToCopy.GetComponent<DandelionEnemy>().searchRadius = searchRadius; 
						objectToCopy.GetComponent<DandelionEnemy>().damage = damage; 
						
						objectToCopy.GetComponent<DandelionEnemy>().bulletSpeed = myStream.readFloat();
						
						objectToCopy.GetComponent<DandelionEnemy>().shootingRatio = myStream.readFloat();
						objectToCopy.GetComponent<DandelionEnemy>().numberOfBullets = myStream.readInt();
						objectToCopy.GetComponent<DandelionEnemy>().bulletSpread = myStream.readInt();
						
						
					}
					
					if(n == 4)
					{
						objectToCopy.GetComponent<GrassEnemy>().health = health;
						objectToCopy.GetComponent<GrassEnemy>().searchRadius = searchRadius; 
						objectToCopy.GetComponent<GrassEnemy>().damage = damage; 
					}
					
					if(n == 5)
					{
						objectToCopy.GetComponent<ObstacleEnemy>().health = health;
						objectToCopy.GetComponent<ObstacleEnemy>().searchRadius = searchRadius; 
						objectToCopy.GetComponent<ObstacleEnemy>().damage = damage; 
						
					}
					
					if(n == 6)
					{
						objectToCopy.GetComponent<ZombieBirdEnemy>().health = health;
						objectToCopy.GetComponent<ZombieBirdEnemy>().searchRadius = searchRadius; 
						objectToCopy.GetComponent<ZombieBirdEnemy>().damage = damage;
						objectToCopy.GetComponent<ZombieBirdEnemy>().bulletSpeed = myStream.readFloat();
					}

					
					if(n == 7)
					{
						objectToCopy.GetComponent<DrillerEnemy>().health = health;
						objectToCopy.GetComponent<DrillerEnemy>().searchRadius = searchRadius; 
						objectToCopy.GetComponent<DrillerEnemy>().damage = damage;
						objectToCopy.GetComponent<DrillerEnemy>().restTime = myStream.readFloat();
					}
					
					if(n == 8)
					{
						objectToCopy.GetComponent<Cactus02Enemy>().health = health;
						objectToCopy.GetComponent<Cactus02Enemy>().searchRadius = searchRadius; 
						objectToCopy.GetComponent<Cactus02Enemy>().damage = damage; 
						
						objectToCopy.GetComponent<Cactus02Enemy>().bulletSpeed = myStream.readFloat();
						
						objectToCopy.GetComponent<Cactus02Enemy>().shootingRatio = myStream.readFloat();
						objectToCopy.GetComponent<Cactus02Enemy>().numberOfBullets = myStream.readInt();
						objectToCopy.GetComponent<Cactus02Enemy>().bulletSpread = myStream.readInt();
					}		

					if(n == 9)
					{
						objectToCopy.GetComponent<DaboraEnemy>().health = health;
						objectToCopy.GetComponent<DaboraEnemy>().searchRadius = searchRadius; 
						objectToCopy.GetComponent<DaboraEnemy>().damage = damage; 
						objectToCopy.GetComponent<DaboraEnemy>().restTime = myStream.readFloat(); 
					}		

					createdElement++; //increases by one every time an element is created
				}
			}
		}
		
		
		//Reading Decoration
		listSize = myStream.readInt();
		// Decoration section: name and position, then on a match four rotation floats and three
		// scale floats.
		for(int i=0; i<listSize; i++)
		{
			virginName = myStream.readString();
			
			Vector3 objectPosition = new Vector3(myStream.readFloat(), myStream.readFloat(), myStream.readFloat());
			 
			for(int j=0; j<decorationObj.Count; j++)
			{	
				if ((decorationObj[j].gameObject).name == virginName)
				{
					Quaternion objectRot = new Quaternion(myStream.readFloat(),myStream.readFloat(),myStream.readFloat(),myStream.readFloat());
					objectToCopy = (GameObject)Instantiate(decorationObj[j].gameObject, objectPosition, objectRot);
					decorationArray.Add(objectToCopy);
					objectToCopy.gameObject.name = virginName + "_" + createdElement;
					createdElement++; //increases by one every time an element is created
					
					objectToCopy.transform.localScale = new Vector3(myStream.readFloat(),myStream.readFloat(),myStream.readFloat());
				}
				
			}
		}
		
		

		//Reading Collectable
		listSize = myStream.readInt();
		// Collectable section: name and position, then on a match one int for toAdd; rotation is
		// always identity.
		for(int i=0; i<listSize; i++)
		{
			virginName = myStream.readString();
			
			Vector3 objectPosition = new Vector3(myStream.readFloat(), myStream.readFloat(), myStream.readFloat());
			
			for(int j=0; j<collectablesObj.Count; j++)
			{	
				if ((collectablesObj[j].gameObject).name == virginName)
				{
					objectToCopy = (GameObject)Instantiate(collectablesObj[j].gameObject, objectPosition, Quaternion.identity);
					collectablesArray.Add(objectToCopy);
					objectToCopy.gameObject.name = virginName + "_" + createdElement;
					createdElement++;
					
					objectToCopy.GetComponent<Collectible>().toAdd = myStream.readInt();
					// Called after toAdd is set, so it sees the loaded value.
					objectToCopy.GetComponent<Collectible>()._Start();
				}
			}
		}
		
		
		
		//Reading obstacle
		 listSize = myStream.readInt();
		// Obstacle section: only a name and a position per entry, with identity rotation.
		for(int i=0; i<listSize; i++)
		{
			virginName = myStream.readString();
			
			
			Vector3 objectPosition = new Vector3(myStream.readFloat(), myStream.readFloat(), myStream.readFloat());
			
			for(int j=0; j<obstaclesObj.Count; j++)
			{	
				if ((obstaclesObj[j].gameObject).name == virginName)
				{
					objectToCopy = (GameObject)Instantiate(obstaclesObj[j].gameObject, objectPosition, Quaternion.identity);
					if(isInEditor == true)
					{
						// Kinematic bodies are not moved by the physics engine, so obstacles stay
						// where they were placed while editing. Each obstacle prefab then needs a
						// Rigidbody.
						objectToCopy.rigidbody.isKinematic = true;
					}
					obstaclesArray.Add(objectToCopy);
					objectToCopy.gameObject.name = virginName + "_" + createdElement;
					createdElement++;
				}
			}
		}

		
		
		
		//Reading stunts
		listSize = myStream.readInt();
		// Stunt section: name and position, then on a match four rotation floats.
		for(int i=0; i<listSize; i++)
		{
			virginName = myStream.readString();
			Vector3 objectPosition = new Vector3(myStream.readFloat(), myStream.readFloat(), myStream.readFloat());
		
			for(int j=0; j<stuntsObj.Count; j++)
			{	
				if ((stuntsObj[j].gameObject).name == virginName)
				{
					
					Quaternion objectRot = new Quaternion(myStream.readFloat(),myStream.readFloat(),myStream.readFloat(),myStream.readFloat());
					
					objectToCopy = (GameObject)Instantiate(stuntsObj[j].gameObject, objectPosition, objectRot);
					stuntsArray.Add(objectToCopy);
					
					objectToCopy.gameObject.name = virginName + "_" + createdElement;
					createdElement++; //increases by one every time an element is created
				}
			}
		}
	
		
		//Reading Nature
		listSize = myStream.readInt();
		// Nature entries carry no name: a type code comes first, then its own extras, and every
		// entry ends with three position floats and four rotation floats that are applied after
		// instantiation. Only codes 1 to 6 create an object.
		for(int i=0; i<listSize; i++)
		{
			int typeObject = myStream.readInt();
			objectToCopy = null;
			if(typeObject == 1)
			{
				// Loaded from Resources by path; the name uses the counter's current value, which
				// is incremented at the end of the loop body.
				objectToCopy = (GameObject)Instantiate(Resources.Load("Prefabs/WindForceField"));
				objectToCopy.GetComponent<WindForce>().force = myStream.readInt();
				objectToCopy.gameObject.name = "WindForceField_" + createdElement;
			}
			if(typeObject == 2)
			{
				objectToCopy = (GameObject)Instantiate(Resources.Load("Prefabs/SandStorm"));
				objectToCopy.gameObject.name = "SandStorm_" + createdElement;
				
			}
			
			if(typeObject==3)
			{
				objectToCopy = (GameObject)Instantiate(Resources.Load("Prefabs/IceStorm"));
				objectToCopy.gameObject.name = "IceStorm_" + createdElement;
				
			}
			if(typeObject == 4) 
			{
				// Snowball extras: three floats for the IceBall child's local position, a damage
				// int, two ints forming the push force, and a shake distance int.
				objectToCopy = (GameObject)Instantiate(Resources.Load("Prefabs/SnowBall"));
				(objectToCopy.transform.FindChild("IceBall")).transform.localPosition  = new Vector3(myStream.readFloat(), myStream.readFloat(), myStream.readFloat());
							
				objectToCopy.GetComponent<Snowball>().damage = myStream.readInt();
				objectToCopy.GetComponent<Snowball>().pushForce = new Vector2(myStream.readInt(), myStream.readInt());
				objectToCopy.GetComponent<Snowball>().distanceToShake = myStream.readInt();
				objectToCopy.gameObject.name = "SnowBall_" + createdElement;
			}
			if(typeObject == 5) 
			{
				objectToCopy = (GameObject)Instantiate(Resources.Load("Prefabs/StalactiteBig"));
				objectToCopy.gameObject.name = "Stalactite_" + createdElement;
				// For the stalactite the scale floats come before the damage int.
				objectToCopy.transform.localScale = new Vector3(myStream.readFloat(), myStream.readFloat(), myStream.readFloat());
				objectToCopy.GetComponent<Stalactite>().damage = myStream.readInt();
				
			}
			
			if(typeObject == 6) 
			{
				// Code 6 has no extras; the prefab depends on regionNumber, which was already read
				// from this file.
				if(regionNumber == 3) // for this region the player gets a rubble slow ground
				{
					objectToCopy = (GameObject)Instantiate(Resources.Load("Prefabs/SlowRubble"));
					objectToCopy.gameObject.name = "SlowRubble_" + createdElement;
				}
				else // else we need to give him a cold ice slow ground
				{
					objectToCopy = (GameObject)Instantiate(Resources.Load("Prefabs/SlowIce"));
										objectToCopy.gameObject.name = "SlowIce_" + createdElement;
				}
			}
			
			
		
			
		
			Vector3 objectPosition = new Vector3(myStream.readFloat(), myStream.readFloat(), myStream.readFloat());
			
			Quaternion objectRot = new Quaternion(myStream.readFloat(), myStream.readFloat(), myStream.readFloat(), myStream.readFloat());
			
			objectToCopy.transform.position = objectPosition;
			objectToCopy.transform.rotation = objectRot;
			
			
			
			
			natureArray.Add(objectToCopy);
			
			
			createdElement++; //increases by one every time an element is created
			
			
		}
		
		
		// Sets the position of every ground entry after the start line, so the positions stored
		// for ground pieces are replaced by the snap chain.
		refreshGroundsPosition(); // when we load the level all the ground positions are refreshed
	
		
		myStream.closeAfterReadFromAPK();
		// Reached only when every section was read.
		isLoadclicked = false;
		
		
	}
	

	
	protected static bool confirm(string txt)
	{
		//In this function we ask the user if he really wants to delete the file
		return true;
	}
	
	/// <summary>
	/// Returns true if the file is absent or was deleted, and false only on IOException; exceptions
	/// of other types propagate. Deletion goes ahead whenever confirm returns true.
	/// </summary>
	protected static bool TryToDelete(string f)
	{
		if (File.Exists(f)) 
		{
			try
			{
				if(confirm("Are You sure You want to delete the file  ?")){
					File.Delete(f);
				}
			}
			catch(System.IO.IOException e)
			{
				print(e.Message);
				return false;
			}
			return true;
		} 
		return true;
	}
	
	/// <summary>
	/// Finds which placed-object list holds an object with the same name as obj, comparing names
	/// rather than references. Lists are checked in this order: ground, enemy, decoration, stunts,
	/// air, collectables, nature, obstacles, and the first hit wins; null when none matches.
	/// </summary>
	public  List <GameObject> getObjectArray(GameObject obj)
	{	
		for(int i=0; i<groundArray.Count;i++)
		{
			if ((obj.gameObject).name == (groundArray[i].gameObject).name)
			{
				return groundArray;
			}	
		}
		for(int j=0; j<enemyArray.Count; j++)
		{	
			if ((obj.gameObject).name == (enemyArray[j].gameObject).name)
			{
				return enemyArray;
			}
		}
		
		
		for(int j=0; j<decorationArray.Count; j++)
		{	
			if ((obj.gameObject).name == (decorationArray[j].gameObject).name)
			{
				return decorationArray;
			}
			
		}
		for(int j=0; j<stuntsArray.Count; j++)
		{	
			if ((obj.gameObject).name == (stuntsArray[j].gameObject).name)
			{
				return stuntsArray;
			}
			
		}
		for(int j=0; j<airArray.Count; j++)
		{	
			if ((obj.gameObject).name == (airArray[j].gameObject).name)
			{
				return airArray;
			}
		}
		
		for(int j=0; j<collectablesArray.Count; j++)
		{	
			if ((obj.gameObject).name == (collectablesArray[j].gameObject).name)
			{
				return collectablesArray;
			}
		}

		for(int j=0; j<natureArray.Count; j++)
		{	
			if ((obj.gameObject).name == (natureArray[j].gameObject).name)
			{
				return natureArray;
			}
		}

		for(int j=0; j<obstaclesArray.Count; j++)
		{	
			if ((obj.gameObject).name == (obstaclesArray[j].gameObject).name)
			{
				return obstaclesArray;
			}
		}
		return null;
	}
	
	
	
	
	// This function allows you to create bounds for set of object to frame it afterwards in the camera view
	private Bounds CalculateBounds( GameObject[] Arr)
	{
		// An empty array returns a zero-size box at the origin. The first object seeds the box at
		// its pivot; later objects add to it only through their renderers.
		Bounds theBound  = new Bounds( Vector3.zero, Vector3.zero );
		int boundNomber = 0;
		foreach(var go in Arr)
		{
			if(boundNomber == 0) // the first object sets the initial bound at its coordinates
			{
				theBound = new Bounds( go.transform.position, Vector3.zero);
				boundNomber++;
			}
			var renderers = go.GetComponentsInChildren(typeof(Renderer));
			foreach(Renderer r in renderers)
			{
				theBound.Encapsulate(r.bounds);
			}
		}
		return theBound;
	}
	
	private Bounds CalculateBounds(GameObject go)
	{
		// The box starts at the pivot with zero size, so the pivot is always inside it; with no
		// renderers the result is just that point.
		Bounds theBound = new Bounds(go.transform.position, Vector3.zero);
		var renderers = go.GetComponentsInChildren(typeof(Renderer));
	
		foreach(Renderer r in renderers)
		{
			theBound.Encapsulate(r.bounds);
		}
		return theBound;
	}
	
	public void FocusCameraOnGameObject(Camera c, GameObject go)
	{
		
		
		Bounds b = CalculateBounds(go);
		// Half the box diagonal, so a sphere of this radius encloses the whole box.
		float radius = b.size.magnitude/2f;
		
		// Converts the vertical field of view into the horizontal one for the camera's aspect
		// ratio.
		float horizontalFOV = 2.0f * Mathf.Atan (Mathf.Tan (c.fieldOfView * Mathf.Deg2Rad / 2f) 
		                                         * c.aspect) * Mathf.Rad2Deg;
		
		float fov = Mathf.Min(c.fieldOfView, horizontalFOV);
		// The narrower angle decides the distance at which the sphere fits. For fieldOfView 60 and
		// aspect 16:9: tan 30° is 0.577, times 1.778 is 1.026, atan gives 45.7°, so horizontal is
		// 91.5°; min is 60, sin 30° is 0.5, and a radius of 5 gives a distance of 10.
		float dist = radius / (Mathf.Sin (fov * Mathf.Deg2Rad / 2f));
		
		// This sets the local z to -dist, as the array overload does. x and y are taken from the
		// world position.
		c.transform.localPosition = new Vector3(c.transform.position.x, c.transform.position.y ,-dist);
		
		if(c.orthographic)
		{
			// Orthographic cameras ignore distance; orthographicSize is half the visible height,
			// so a radius of 5 shows 10 units vertically.
			c.orthographicSize =  radius;
		}
		c.transform.LookAt (b.center);
	}

	/// <summary>
	/// Same framing as the single-object overload, but over the combined box of every object in
	/// Arr; an empty array frames a zero-size box at the origin, giving a distance of 0.
	/// </summary>
	public void FocusCameraOnGameObject(Camera c, GameObject[] Arr)
	{
		
		
		Bounds b = CalculateBounds(Arr);
		float radius = b.size.magnitude/2f;
		
	float horizontalFOV = 2.0f * Mathf.Atan (Mathf.Tan (c.fieldOfView * Mathf.Deg2Rad / 2f) 
		                                         * c.aspect) * Mathf.Rad2Deg;
		
		float fov = Mathf.Min(c.fieldOfView, horizontalFOV);
		float dist = radius / (Mathf.Sin (fov * Mathf.Deg2Rad / 2f));
		
		c.transform.localPosition = new Vector3(c.transform.position.x, c.transform.position.y ,-dist);
		
		if(c.orthographic)
		{
			c.orthographicSize =  radius;
		}
		c.transform.LookAt (b.center);
	}
	
	/// <summary>
	/// Puts each piece so that its leftSnap lands on the previous piece's rightSnap: previous
	/// rightSnap in world space minus its own leftSnap local position. A previous rightSnap at (10,
	/// 4.4, 0) and a leftSnap local of (-2, 0, 0) give (12, 4.4, 0), placing leftSnap at x 10 when
	/// the piece is unrotated and unscaled. It runs front to back, so each piece uses its
	/// predecessor's already updated snap; index 0 never moves.
	/// </summary>
	public void refreshGroundsPosition()
	{
		for(int i=0;i<groundArray.Count;i++)
		{
			if(i>0)
			{
					groundArray[i].transform.position = groundArray[i-1].transform.FindChild("rightSnap").position - groundArray[i].transform.FindChild("leftSnap").localPosition;
			}
		}
	}
	
	
	/// <summary>
	/// Appends without clearing, so a second call adds duplicate prefabs and thumbnails and another
	/// start and end pair to groundArray.
	/// </summary>
	public void fillInInitArrays(int regionNumber)
	{
		
		//This function should be modified when adding new prefabs
		//We need to include all prefabs in specific arrays so the level editor round up the possibilities to these objects
		
		Object[] loadedObj = Resources.LoadAll("Prefabs" , typeof(GameObject));
		
		GameObject fstObj = null;

		//In this foreach every prefab will be checked for to which array it belongs. Always looking to the script which is 
		//attached to the object 
		foreach(Object obj in loadedObj)
		{
			// The as cast gives null when the name does not load as a GameObject.
			fstObj = Resources.Load("Prefabs/"+obj.name, typeof(GameObject)) as GameObject;	

			print(obj.name);
			
			
			if(fstObj.GetComponents<MainObjects>().Length >0)
			{
				// The prefab's region enum is cast to int and compared with the requested region;
				// all_regions matches every region.
				if((int)fstObj.GetComponent<MainObjects>().ObjectRegionNumber == regionNumber || fstObj.GetComponent<MainObjects>().ObjectRegionNumber == MainObjects.ObjRegion.all_regions)
				{

					// Categories are not exclusive: a prefab with several of these components
					// joins every matching list. A missing thumbnail loads as null and is still
					// added, which keeps indexes aligned.
					if(fstObj.GetComponents<Enemy>().Length >0)
					{
						enemiesObj.Add(fstObj);
						enemiesObjTex.Add(Resources.Load("Materials/thumbs_btn/"+obj.name, typeof(Texture)) as Texture);
					}
					if(fstObj.GetComponents<Ground>().Length >0)
					{
						// Only detectable Ground prefabs are kept; air ones go into airObj and
						// also into groundObj.
						if(fstObj.GetComponent<Ground>().isDetectable() == true  )
						{	
					
						
							if(fstObj.GetComponent<Ground>().isAirGround())
							{
								airObj.Add(fstObj);
								airObjTex.Add(Resources.Load("Materials/thumbs_btn/"+obj.name, typeof(Texture)) as Texture);
							}

							groundObj.Add(fstObj);
							groundObjTex.Add(Resources.Load("Materials/thumbs_btn/"+obj.name, typeof(Texture)) as Texture);
						}
					
					}
					
					if(fstObj.GetComponents<Decoration>().Length >0)
					{
						decorationObj.Add(fstObj);
						decorationObjTex.Add(Resources.Load("Materials/thumbs_btn/"+obj.name, typeof(Texture)) as Texture);
					}
					
					if(fstObj.GetComponents<Collectible>().Length >0)
					{
						collectablesObj.Add(fstObj);
						collectablesObjTex.Add(Resources.Load("Materials/thumbs_btn/"+obj.name, typeof(Texture)) as Texture);
					}
					
					if(fstObj.GetComponents<Obstacles>().Length >0)
					{
						obstaclesObj.Add(fstObj);
						obstaclesObjTex.Add(Resources.Load("Materials/thumbs_btn/"+obj.name, typeof(Texture)) as Texture);
					}
					if(fstObj.GetComponents<Stunts>().Length >0)
					{
						stuntsObj.Add(fstObj);
						stuntsObjTex.Add(Resources.Load("Materials/thumbs_btn/"+obj.name, typeof(Texture)) as Texture);
					}
					
					if(fstObj.GetComponents<Nature>().Length >0)
					{
						natureObj.Add(fstObj);
						natureObjTex.Add(Resources.Load("Materials/thumbs_btn/"+obj.name, typeof(Texture)) as Texture);
					}
					
					
				}
			}
		}
		
		Quaternion objectQuaternion = Quaternion.Euler(new Vector3(0,0,0));
		
		//we need to load the start and end game objects
		
		string pathString = string.Empty;
		// Regions 0 to 3 get their own start piece; any other value, 4 included, uses the jungle
		// one.
		switch (regionNumber)
		{
		case 0:
			pathString = "Prefabs/StartLevel-Jungle";
			
			break;
		case 1:
			pathString = "Prefabs/StartLevel-Desert";
			break;
		case 2:
			pathString = "Prefabs/StartLevel-Ice";
			break;
		case 3:
			pathString = "Prefabs/StartLevel-Sky";
			break;
		default:
			pathString = "Prefabs/StartLevel-Jungle";
			break;
		}

		
		fstObj = Resources.Load(pathString,typeof(GameObject)) as GameObject;
		// The end line's x of 50 set below is replaced by refreshGroundsPosition at the end, which
		// snaps it onto the start line's rightSnap.
		fstObj = Instantiate(fstObj, new Vector3(0, 4.4f, 0), objectQuaternion) as GameObject;
		fstObj.name = "startLine";
		// Added first so the start line is index 0 and the end line last, the pair that clearLevel
		// keeps.
		groundArray.Add(fstObj);


		pathString = string.Empty;
		switch (regionNumber)
		{
		case 0:
			pathString = "Prefabs/EndLevel-Jungle";
			break;
		case 1:
			pathString = "Prefabs/EndLevel-Desert";
			break;
		case 2:
			pathString = "Prefabs/EndLevel-Ice";
			break;
		case 3:
			pathString = "Prefabs/EndLevel-Sky";
			break;
		default:
			pathString = "Prefabs/EndLevel-Jungle";
			break;
		}
		

		fstObj = Resources.Load(pathString,typeof(GameObject)) as GameObject;
		fstObj = Instantiate(fstObj, new Vector3(50, 4.4f, 0), objectQuaternion) as GameObject;
		fstObj.name = "endLine";
		groundArray.Add(fstObj);
		
		refreshGroundsPosition();
	}
	
	/// <summary>
	/// Calls _Update on each collectible's Collectible component; entries that compare equal to
	/// null, as destroyed objects do, are skipped, but they stay in the list.
	/// </summary>
	protected void animateCollectibles()
	{
		for(int i=0; i< collectablesArray.Count; i++)
		{
			if(collectablesArray[i].gameObject != null)
			collectablesArray[i].GetComponent<Collectible>()._Update();
		}
	}
	
	/// <summary>
	/// Each collectible must have a TrailRenderer, or GetComponent returns null and setting
	/// autodestruct throws.
	/// </summary>
	protected void activateCollectibles()
	{
		print("activate called");
		print(collectablesArray.Count);
		for(int i=0; i< collectablesArray.Count; i++)
		{
			collectablesArray[i].GetComponent<TrailRenderer>().autodestruct = true;
		}
	}
	
	/// <summary>
	/// Disables the MeshRenderer on both snap children of every empty ground piece. Pieces are
	/// picked by the text before the first '_', so loaded pieces named ground-Empty_N and a bare
	/// ground-Empty qualify.
	/// </summary>
	protected void hideBlackDots()
	{
		
		foreach(GameObject obj in groundArray)
		{
			string[] nameParts = (obj.gameObject).name.Split('_');
			if(nameParts[0] == "ground-Empty")
			{
				obj.transform.FindChild("leftSnap").GetComponent<MeshRenderer>().enabled = false;
				obj.transform.FindChild("rightSnap").GetComponent<MeshRenderer>().enabled = false;
			}
		}
		
	}
}
