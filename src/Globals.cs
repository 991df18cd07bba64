/*
 * Holds one persistent set of scene references, event flags and sound clips for the game. Awake
 * keeps the first instance across scene loads and removes the component from any later copy. Start
 * then loads each sound clip from the Resources SFX folder, overwriting whatever was assigned in
 * the inspector. setCar swaps in a new car object and destroys the previous one, while setCamera
 * only stores the camera.
 */
using UnityEngine;

public class Globals : MonoBehaviour
{
	public static Globals instance;
	public GameLoop loop;
	public GameObject car;
	public GameObject gameCamera;
	public GameObject joystickObj;
	public GameObject HUD;
	public TouchManager touchManager;
	public CarBody carScript;
	public CameraFollow cameraScript;
	public FramePerSecondCounter fpsScript;

	public bool CactusEvent;
	public bool DandelionEvent;
	public bool Cactus02Event;
	public bool DrillerEvent;
	public bool BladeEvent;
	public bool DaboraEvent;
	
	public float fps;
	public bool pauseGame = true; //Do not pauseGame = false by default!!!!!!
		
	public int totalDNA;
	
	//firing
	//firing reticle
    public GameObject TargetLock;
    public SpriteAnimation TargetLock_Animation;
    private GameObject missileBullet;
	
	public Texture obstacle_explosionT;
	public Texture obstacle_idle;
	
	//sfx
	public AudioClip turretShot;
	public AudioClip missileExplosion;
	public AudioClip missileLauch;
	public AudioClip CarIdle;
	public AudioClip Nitro;
	public AudioClip TeslaShot;
	public AudioClip CarExplosion;
	public AudioClip CarTilt;
	
	//collectible
	public AudioClip PickItem;
	public AudioClip PickTurret;
	public AudioClip PickMissile;
	public AudioClip PickTesla;
	public AudioClip PickBoost;
	public AudioClip PickRepair;
	public AudioClip mineExplosion;
		
	//enemies
	//bullet
	public AudioClip cactus_bulletExplosion;
	public AudioClip dandelion_bulletExplosion;
	
	//enemies
	public AudioClip bird_sound;
	public AudioClip dandelion_idle;
	public AudioClip dandelion_shoot;
	public AudioClip dandelion_die;
	//cactus
	public AudioClip cactus_idle;
	public AudioClip cactus_shoot;
	public AudioClip cactus_die;
	
	//blade
	public AudioClip blade_idle;
	public AudioClip blade_attack;
	
	//driller
	public AudioClip driller_attack;
	public AudioClip driller_idle;
	public AudioClip driller_blade_die;
	
	//Game SFX
	public AudioClip PickTree;
	public AudioClip medalBonus;
	
	//Languages
	public bool arabic;
	
	public void Awake()
	{
		if (instance == null)
		{
			instance = this;
			// Keeps this object alive when a new scene loads, and with it every stored reference
			// and clip.
			DontDestroyOnLoad(gameObject);
		}
		else if (instance != this)
		{
			Debug.LogWarning("A singleton already exists! Destroying new one.");
			// Destroys only this component, not its game object, so the duplicate's other
			// components remain.
			Object.Destroy(this);
		}
	}

	
	// Use this for initialization
	public void Start () {
		print ("Globals instantiated");
		instance = this;
		
		// Resources.Load returns null when no asset exists at the path, and the as cast gives null
		// for an asset that is not audio. A missing file therefore leaves the field null instead
		// of throwing.
		turretShot = Resources.Load("SFX/Gun") as AudioClip;
		missileExplosion = Resources.Load("SFX/MissileExplosion") as AudioClip;
		missileLauch = Resources.Load("SFX/MissileLaunch") as AudioClip;
		CarIdle = Resources.Load("SFX/CarIdle") as AudioClip;
		Nitro = Resources.Load("SFX/Nitro") as AudioClip;
		TeslaShot = Resources.Load("SFX/TeslaGun") as AudioClip;
		CarExplosion = Resources.Load("SFX/CarExplosion") as AudioClip;
		CarTilt = Resources.Load("SFX/CarTilt") as AudioClip;

		//Collectibles
		PickItem = Resources.Load("SFX/PickItem") as AudioClip;
		PickTurret = Resources.Load("SFX/MachineGunCollectible") as AudioClip;
		PickMissile = Resources.Load("SFX/CollectibleMissile") as AudioClip;
		PickTesla = Resources.Load("SFX/TeslaPick") as AudioClip;
		PickBoost = Resources.Load("SFX/CollectibleBoost") as AudioClip;
		PickRepair = Resources.Load("SFX/CollectibleRepair") as AudioClip;
		PickTree = Resources.Load("SFX/DNATree") as AudioClip;
		medalBonus = Resources.Load("SFX/Medal_ResultPage") as AudioClip;
		mineExplosion = Resources.Load("SFX/MineExplosion") as AudioClip;
		
		//Bullet
		cactus_bulletExplosion = Resources.Load("SFX/EnemyBulletExplosion02") as AudioClip;
		dandelion_bulletExplosion = Resources.Load("SFX/EnemyBulletExplosion02") as AudioClip;
		
		
		//Enemies
		//Dandelion
		dandelion_idle = Resources.Load("SFX/DandelionIdle") as AudioClip;
		dandelion_shoot = Resources.Load("SFX/DandelionAttack") as AudioClip;
		dandelion_die = Resources.Load("SFX/DandelionDie") as AudioClip;
		//Cactus
		cactus_idle = Resources.Load("SFX/CactusIdle") as AudioClip;
		cactus_shoot = Resources.Load("SFX/CactusAttack") as AudioClip;
		cactus_die = Resources.Load("SFX/CactusDie") as AudioClip;
		//Others
		bird_sound = Resources.Load("SFX/BirdSound") as AudioClip;
		blade_idle = Resources.Load("SFX/BladIdle") as AudioClip;
		blade_attack = Resources.Load("SFX/BladeAttack") as AudioClip;
		driller_idle = Resources.Load("SFX/DrillerIdle") as AudioClip;
		driller_attack = Resources.Load("SFX/DrillerAttack") as AudioClip;
		driller_blade_die = Resources.Load("SFX/Driller_BladeDie") as AudioClip;
		
	}
	
	public void setCar(GameObject c)
	{
		// The previous car is destroyed before the reference is replaced, so Globals keeps only
		// one car object.
		if(car != null)
			Destroy(car);
		
		car = c;
		// Renames the new car to CarBody and caches its CarBody component; carScript is null if
		// the object has none.
		c.name = "CarBody";
		carScript = c.GetComponent<CarBody>();
	}
	/// <summary>
	/// This only stores the reference; unlike setCar, it leaves the previous camera alone.
	/// </summary>
	public void setCamera(GameObject c)
	{
		gameCamera = c;
	}
}
