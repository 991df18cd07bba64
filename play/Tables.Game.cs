using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>The game scene (build index 2) and the prefabs it instantiates.</summary>
public static partial class Tables
{
	/// <summary>The pool's prefabs (paths under Pool/) with the copies made of each at the start of a level.</summary>
	static readonly string[] PoolNames = { "DNA_Icon", "BirdBulletExplosion", "Bird_bullet", "CactusExplosion", "Cactus_bullet", "Dandelion_bullet", "Explosion", "Missile", "MushroomExplosion", "StalactiteExplosion", "StatScreen", "tiltBonusText" };
	const string PoolAmounts = "8 4 6 4 12 6 4 4 2 2 1 4";
	const string Sprite = "rows=4, columns=4, totalFrames=16, framesPerSecond=30";

	static partial void GameScenes()
	{
		var lines = new List<string> {
			"Main Camera #MainCamera: Camera CameraFollow {z_distance=-34}",
			"Main Camera/BonusText: TextMesh MeshRenderer SetArabic3dText ArabicString",
			// The Arabic countdown, and the Arabic bonus words by their number (boost, repair, missile, tesla, machine gun, 2X flip, awesome, amazing, well done, automated fire).
			"Main Camera/BonusText_ar: TextMesh MeshRenderer SetArabic3dText ArabicInt ArabicString {Int=٣ ٢ ١ انطلق!, String=تعزيز! تصليح! صاروخ! تسلا! رشاش! شقلبتان! رائع! مذهل! أحسنت! رماية!}",
			// Rays from the GUI camera start beyond the level's depth, so that a tap reaches the HUD and not the ground.
			"GUICamera: Camera {orthographic=true, nearClipPlane=5}",
			"CameraHUD_Testing #HUDCamera: Camera {orthographic=true, orthographicSize=800}",
			"TargetLock_Weapon: SpriteAnimation MeshRenderer {" + Sprite + "}",
			"black_img: MeshRenderer",
			"StartScreen #StartScreen: MeshRenderer",
			"StartScreen/TutorialHelp_Next: TouchButton BoxCollider MeshRenderer",
			// The level's start and end lines, as the editor's (Prefabs/StartLevel-..., EndLevel-...): the loaded ground pieces go between them.
			"startLine: Ground {position=0 4.4 0}",
			"startLine/mesh: MeshRenderer BoxCollider {localPosition=20 0 0, center=-10 -1 0, size=20 2 6}",
			"startLine/leftSnap",
			"startLine/rightSnap {localPosition=20 0 0}",
			"endLine: Ground {position=50 4.4 0}",
			"endLine/mesh: MeshRenderer BoxCollider {localPosition=20 0 0, center=-10 -1 0, size=20 2 6}",
			"endLine/leftSnap",
			"endLine/rightSnap {localPosition=20 0 0}",
			"endLine/endCollider: BoxCollider {localPosition=10 5 0, size=4 10 6, isTrigger=true}",
			"ObjectPool: ObjectPool {prefabs=" + string.Join(" ", PoolNames.Select(n => "Pool/" + n)) + ", amountToBuffer=" + PoolAmounts + "}",
			"HUD #HUD",
		};
		// The chopper that brings the car: it lets go once its probe (24 ahead, 35 down) finds ground.
		lines.AddRange(Chopper("{position=10 42 0}"));
		// The HUD: the pedals and buttons, the bars, the medals, the weapon panel and the help.
		lines.Add("HUD/Pause_HUD: TouchButton BoxCollider MeshRenderer");
		lines.Add("HUD/Restart_HUD: TouchButton BoxCollider MeshRenderer");
		// The pedals at the bottom corners, apart: the game sets their scale to 1.
		foreach (string b in new[] { "Descelerate_HUD -6", "RotateLeft_HUD -4", "RotateRight_HUD 4", "Accelerate_HUD 6" })
			lines.Add("HUD/" + b.Split(' ')[0] + ": TouchButton BoxCollider MeshRenderer {position=" + b.Split(' ')[1] + " -7 10}");
		foreach (string r in new[] { "RepairMask_HUD", "DNA_Ar", "DNA_EN", "Damage_Ar", "Damage_EN", "BrokenGlass_HUD", "Tilt_On", "Tilt_Off", "HUD_belowTime", "WeaponSelected_Help", "CurrentWeaponHelp_Ar" })
			lines.Add("HUD/" + r + ": MeshRenderer");
		lines.Add("HUD/DNA_bar: SpriteOffset MeshRenderer");
		lines.Add("HUD/time_txt: TextMesh MeshRenderer SetArabic3dTextHindu");
		lines.Add("HUD/time_txt_ar: TextMesh MeshRenderer SetArabic3dTextHindu");
		foreach (string a in new[] { "TopMiddle", "TopLeft", "TopRight", "BottomLeft", "BottomMiddle", "BottomRight", "Right_HUD" }) lines.Add("HUD/" + a);
		for (int i = 1; i <= 3; i++) { lines.Add("HUD/TopMiddle/Medal_" + i + "_On: MeshRenderer"); lines.Add("HUD/TopMiddle/Medal_" + i + "_Off: MeshRenderer"); }
		foreach (string r in new[] { "HUD_BulletIcon", "HUD_MissileIcon", "HUD_TeslaIcon" }) lines.Add("HUD/Right_HUD/" + r + ": MeshRenderer");
		lines.Add("HUD/Right_HUD/WeaponText_HUD: TextMesh MeshRenderer SetArabic3dTextHindu");
		for (int i = 1; i <= 10; i++) lines.Add("HUD/Right_HUD/WhiteWeaponDot" + i.ToString("00") + ": MeshRenderer");
		lines.Add("HUD/AccelerateHelp #TutorialHelp: MeshRenderer");
		lines.Add("HUD/AccelerateHelp_Ar #TutorialHelpArabic: MeshRenderer");
		for (int i = 0; i < 4; i++) lines.Add("HUD/SwipeHelp" + i + " #SwipeHelp: SpecialID MeshRenderer" + (i == 1 ? " TextMesh" : "") + " {id=" + i + "}");
		// The start screen: the medal targets, and for the timed type its English and Arabic pages.
		for (int i = 1; i <= 3; i++) lines.Add("StartScreen/medals" + i + "_txt: TextMesh MeshRenderer");
		foreach (string p in new[] { "En", "Ar" })
		{
			lines.Add("StartScreen/" + p);
			foreach (string t in new[] { "medals1_txt", "medals2_txt", "medals3_txt", "levelname_txt" }) lines.Add("StartScreen/" + p + "/" + t + ": TextMesh MeshRenderer SetArabic3dTextHindu");
			lines.Add("StartScreen/" + p + "/PreviousTimeIcon: MeshRenderer");
			lines.Add("StartScreen/" + p + "/PreviousTimeIcon/previousTime: TextMesh MeshRenderer SetArabic3dTextHindu");
		}
		// Last, so that the buttons have started when the game's loop starts.
		lines.Add("MainLoop #GameLoop: Globals GameLoop {TheSky=Parallax/Jungle Parallax/Desert Parallax/Ice Parallax/Sky Parallax/Jungle, groundArray=startLine endLine"
				+ ", groundObj=Prefabs/*:Ground, airObj=Prefabs/*:Ground, enemiesObj=Prefabs/*:Enemy, decorationObj=Prefabs/*:Decoration"
				+ ", collectablesObj=Prefabs/*:Collectible, obstaclesObj=Prefabs/*:Obstacles, stuntsObj=Prefabs/*:Stunts}");
		Scene("game", lines.ToArray());
		// Set by the game while it runs: None in the scene.
		Empty("Globals.loop", "Globals.car", "Globals.gameCamera", "Globals.joystickObj", "Globals.HUD", "Globals.touchManager", "Globals.carScript",
			"Globals.cameraScript", "Globals.fpsScript", "Globals.TargetLock", "Globals.TargetLock_Animation", "CarBody.recordRoute", "Chopper.car", "Ground.linkedAirParent", "Ground.linkedAirChild");
		GamePrefabs();
	}

	static void GamePrefabs()
	{
		// The boss region (5) drives on the jungle's start and end pieces, in a car of its own.
		foreach (int r in new[] { 1, 2, 3, 5 }) Prefab("Prefabs/Region_" + r + "_Car", Car("Region_" + r + "_Car"));
		// The sky's car flies on thrusters, where its boost flames are.
		Prefab("Prefabs/Region_4_Car", Car("Region_4_Car").Concat(new[] { "Region_4_Car {skyCar=true}", "Region_4_Car/Thrusters", "Region_4_Car/Thrusters/Boost_Particle", "Region_4_Car/Thrusters/Boost_Particle/flame: ParticleEmitter" }).ToArray());
		Prefab("Prefabs/Chopper", Chopper(""));
		string[] skies = { "Jungle", "Desert", "Ice", "Sky" };
		foreach (string s in skies)
			Prefab("Parallax/" + s, s + " #Parallax", s + "/sky: CarOffsetParallaxScroll MeshRenderer", s + "/clouds: CarOffsetParallaxScroll MeshRenderer",
				s + "/LightGround: CarOffsetParallaxScroll MeshRenderer", s + "/DarkGround: CarOffsetParallaxScroll MeshRenderer");
		// The sky's city: the tower that keeps beside the camera, and the far layer that follows its height.
		Prefab("Parallax/Sky", Prefabs["Parallax/Sky"].Concat(new[] { "Sky/tower: TowerOffset MeshRenderer", "Sky/mountains: yFollow MeshRenderer" }).ToArray());
		foreach (string g in new[] { "GameOver_screen", "GameOver_screen_ar" })
			Prefab("Prefabs/" + g, g + ": MeshRenderer", g + "/GameOver_quit_HUD: TouchButton BoxCollider MeshRenderer",
				g + "/GameOver_restart_HUD: TouchButton BoxCollider MeshRenderer", g + "/GameOver_Upgrade_HUD: TouchButton BoxCollider MeshRenderer");
		foreach (string m in new[] { "inGameMenu", "inGameMenu-ar" })
			Prefab("Prefabs/" + m, m + ": MeshRenderer",
				m + "/inGame_close_HUD: TouchButton BoxCollider MeshRenderer", m + "/inGameMenu_quit_HUD-: TouchButton BoxCollider MeshRenderer",
				m + "/inGameMenu_acheivment_HUD-: TouchButton BoxCollider MeshRenderer", m + "/inGameMenu_restart_HUD-: TouchButton BoxCollider MeshRenderer",
				m + "/musicTrack: MeshRenderer {position=20 -100 0, scale=200 4 1}", m + "/sfxTrack: MeshRenderer {position=20 -200 0, scale=200 4 1}",
				m + "/inGameMenu_musicSlider: TouchButton slider BoxCollider MeshRenderer {track=" + m + "/musicTrack, position=20 -100 2, scale=8 8 1}",
				m + "/inGameMenu_sfxSlider: TouchButton slider BoxCollider MeshRenderer {track=" + m + "/sfxTrack, position=20 -200 2, scale=8 8 1}");
		Prefab("Prefabs/StatScreen-Ar", StatScreen("StatScreen-Ar"));
		Prefab("Pool/StatScreen", StatScreen("StatScreen"));
		Prefab("Pool/DNA_Icon", "DNA_Icon: DNAIcon TrailRenderer", "DNA_Icon/icon: MeshRenderer");
		Prefab("Pool/tiltBonusText", "tiltBonusText: TiltBonus TextMesh MeshRenderer SetArabic3dTextHindu");
		Prefab("Pool/Explosion", "Explosion: ExplosionAnimation MeshRenderer {" + Sprite + ", customLoop=true, customLoopB=16}");
		foreach (string e in new[] { "BirdBulletExplosion", "CactusExplosion", "MushroomExplosion", "StalactiteExplosion" })
			Prefab("Pool/" + e, e + ": " + e, e + "/sparks: ParticleEmitter");
		// The bomb's child is what ZombieBirdEnemy keeps from hitting the car's own colliders.
		Prefab("Pool/Bird_bullet", "Bird_bullet #Bullet: BirdBullet Rigidbody SphereCollider MeshRenderer {isTrigger=true}", "Bird_bullet/bomb: SphereCollider {" + Root + "radius=0.5}");
		Prefab("Pool/Cactus_bullet", "Cactus_bullet #Bullet: CactusBullet Rigidbody SphereCollider MeshRenderer {isTrigger=true}");
		Prefab("Pool/Dandelion_bullet", "Dandelion_bullet #Bullet: DandelionBullet Rigidbody SphereCollider MeshRenderer {isTrigger=true}");
		Prefab("Pool/Missile", "Missile #Bullet: Missile Rigidbody SphereCollider {isTrigger=true, isKinematic=true}",
			"Missile/mesh: MissileMesh MeshRenderer", "Missile/explosion: SpriteAnimation MeshRenderer {" + Sprite + "}",
			"Missile/Trail", "Missile/Trail/smoke: ParticleEmitter");
	}

	static string[] Chopper(string at)
	{
		return new[] { "Chopper: Chopper Rigidbody " + at, "Chopper/Base: BoxCollider Rigidbody {localPosition=0 -4 0, size=2 0.5 2}",
			"Chopper/left: MeshRenderer", "Chopper/left/rope: Rigidbody", "Chopper/right: MeshRenderer", "Chopper/right/rope: Rigidbody",
			"Chopper {rb_Left=Chopper/left/rope, rb_Right=Chopper/right/rope}" };
	}

	/// <summary>A region's car: the body with its colliders, wheels, the three weapons and what CarBody finds by name.</summary>
	static string[] Car(string c)
	{
		var l = new List<string> { c + ": CarBody Rigidbody ConfigurableJoint", c + "/carMesh: MeshRenderer", c + "/labMesh: MeshRenderer", c + "/Colliders" };
		string[] cols = { "Roof 0 1.2 0", "Top 0 1 0", "Body 0 0.2 0", "Front 1.6 0.2 0", "Back -1.6 0.2 0" };
		foreach (string s in cols) { string[] p = s.Split(' '); l.Add(c + "/Colliders/" + p[0] + ": BoxCollider {position=" + p[1] + " " + p[2] + " " + p[3] + ", scale=1 0.4 1}"); }
		foreach (string w in new[] { "frontWheel_L 1.4 0", "frontWheel_R 1.4 0.01", "backWheel_L -1.4 0", "backWheel_R -1.4 0.01" })
		{
			string[] p = w.Split(' ');
			l.Add(c + "/" + p[0] + ": WheelCollider {position=" + p[1] + " -0.4 " + p[2] + "}");
			l.Add(c + "/mesh_" + p[0] + ": MeshRenderer {position=" + p[1] + " -0.4 " + p[2] + "}");
		}
		l.Add(c + "/FakeWheels");
		foreach (string f in new[] { "FrontWheel_R", "FrontWheel_L", "BackWheel_L", "BackWheel_R" }) l.Add(c + "/FakeWheels/" + f + ": MeshRenderer");
		l.Add(c + "/dustParticle_Back: ParticleEmitter");
		l.Add(c + "/AARightTilt: Animation MeshRenderer");
		l.Add(c + "/AALeftTilt: Animation MeshRenderer");
		l.Add(c + "/Boost_Particle"); l.Add(c + "/Boost_Particle/flame: ParticleEmitter");
		l.Add(c + "/BasicExplosion"); l.Add(c + "/BasicExplosion/fire: ParticleEmitter");
		l.Add(c + "/Turret: Turret {position=0 1.4 0}"); l.Add(c + "/Turret/turretObject: MeshRenderer");
		l.Add(c + "/Turret/EndPoint"); l.Add(c + "/Turret/EndPoint/ParticleSpark"); l.Add(c + "/Turret/EndPoint/ParticleSpark/spark: ParticleEmitter");
		l.Add(c + "/Missile Base: MissileBase {position=-0.5 1.4 0}"); l.Add(c + "/Missile Base/baseObject: MeshRenderer");
		l.Add(c + "/FrontBolt: TeslaBolt ParticleEmitter {position=1.8 0.6 0}"); l.Add(c + "/FrontBolt/leftTesla: MeshRenderer");
		l.Add(c + " {teslaWeaponFront=" + c + "/FrontBolt, turretWeapon=" + c + "/Turret, missileWeapon=" + c + "/Missile Base}");
		return l.ToArray();
	}

	/// <summary>The result page: its three buttons, the medals and the texts it fills.</summary>
	static string[] StatScreen(string s)
	{
		var l = new List<string> { s + ": resultPage MeshRenderer" };
		foreach (string b in new[] { "resetButton", "upgradeButton", "quitButton" }) l.Add(s + "/" + b + ": TouchButton BoxCollider MeshRenderer");
		foreach (string m in new[] { "medal1", "medal2", "medal3" }) l.Add(s + "/" + m + ": MeshRenderer");
		foreach (string t in new[] { "dnaText", "pointsText", "fundsText", "healthText", "medals3Text", "medals2Text", "medals1Text", "timeText" })
			l.Add(s + "/" + t + ": TextMesh MeshRenderer SetArabic3dTextHindu");
		return l.ToArray();
	}
}
