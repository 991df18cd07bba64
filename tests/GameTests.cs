using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A level played in the game scene, on small levels written here in gameManager.loadLevel's layout: no ground
/// pieces (the end line follows the start line, its end zone at x 28-32, y 4-14), the chopper lets the car
/// go near x 10, y 20. The stand-in has no wheel physics, so a test carries the car where a drive would take it.
/// </summary>
public class GameTests
{
	static void V(BinaryWriter w, params float[] f) { foreach (float x in f) w.Write(x); }
	static Action<BinaryWriter> Pickup(string name, float x, float y, int add) { return w => { w.Write(name); V(w, x, y, 0); w.Write(add); }; }
	/// <summary>An enemy: health, search radius and damage, then its kind's number and fields.</summary>
	static Action<BinaryWriter> Foe(string name, float x, float y, int health, float radius, int kind, Action<BinaryWriter> more)
	{
		return w => { w.Write(name); V(w, x, y, 0, 0, 0, 0, 1); w.Write(health); w.Write(radius); w.Write(7); w.Write(kind); more(w); };
	}
	/// <summary>A hazard: its type code, its fields, then where it stands.</summary>
	static Action<BinaryWriter> Hazard(int type, float x, float y, Action<BinaryWriter> more) { return w => { w.Write(type); more(w); V(w, x, y, 0, 0, 0, 0, 1); }; }
	static readonly Action<BinaryWriter>[] None = new Action<BinaryWriter>[0];
	static void List(BinaryWriter w, Action<BinaryWriter>[] items) { w.Write(items.Length); foreach (var i in items) i(w); }

	/// <summary>The game scene on a level of its own, as a returning player (the first-play help seen) taps it in the grid.</summary>
	static Play Game(int type, int region, int[] targets, Action<BinaryWriter>[] foes, Action<BinaryWriter>[] pickups, Action<BinaryWriter>[] hazards, Action before = null)
	{
		return new Play("game", () => {
			using (var w = new BinaryWriter(File.Create(Path.Combine(Application.dataPath, "assets", "test.wix"))))
			{
				w.Write("1.0.4"); w.Write(type); w.Write("Test"); w.Write(region);
				foreach (int n in targets.Concat(new[] { 0, 0, 0, 100 })) w.Write(n);
				w.Write(100f); w.Write(0); w.Write(0);
				List(w, foes); w.Write(0); List(w, pickups); w.Write(0); w.Write(0); List(w, hazards);
			}
			PlayerPrefs.SetString("level", "test.wix"); PlayerPrefs.SetInt("rgn", region); PlayerPrefs.SetInt("gameGuide01", 1);
			if (before != null) before();
		});
	}
	static Play Game() { return Game(1, 0, new[] { 10, 20, 30 }, None, None, None); }

	static CarBody Car { get { return GameObject.Find("CarBody").GetComponent<CarBody>(); } }
	static int Pooled(string name) { return GameObject.Find("ObjectPool").transform.Cast<Transform>().Count(t => t.name == name); }
	const string Start = "tap TutorialHelp_Next";

	/// <summary>Records a value at the end of every frame while the host runs commands, each change once.</summary>
	class Probe : MonoBehaviour
	{
		public Func<object> Read;
		public List<object> Seen = new List<object>();
		void LateUpdate() { object v = Read(); if (Seen.Count == 0 || !Equals(Seen[Seen.Count - 1], v)) Seen.Add(v); }
	}
	static Probe Watch(Func<object> read) { Probe p = new GameObject("probe").AddComponent<Probe>(); p.Read = read; return p; }

	static string Bonus() { GameObject b = GameObject.Find("BonusText"); return b == null ? "" : b.GetComponent<TextMesh>().text; }

	/// <summary>The packaged first level. On a later play the tap sends the chopper down until its probe finds the ground
	/// and it lets the car go; on a first play the pedal help counts down, and the chopper's fall (physics that the
	/// stand-in lacks) is carried by a move.</summary>
	[Fact]
	public void OnTheShippedLevelTheChopperDropsTheCarAndTheCountdownRunsOnAFirstAndALaterPlay()
	{
		using (Play p = new Play("game"))
		{
			Probe countdown = Watch(Bonus);
			string log = p.Run(Start, "tap Accelerate_HUD", "wait 4");
			Assert.Equal(new object[] { "", "3", "2", "1", "GO!", "" }, countdown.Seen);
			Assert.True(Car.snap);
			log += p.Run("move Chopper 10 36", "wait 3.5");
			Assert.False(Car.snap);
			Assert.Equal(0, Car.hingeJoint.breakForce);
			Assert.Null(GameObject.Find("Chopper"));
			Assert.DoesNotContain("[exception]", log);
		}
		using (Play p = new Play("game", () => {
			PlayerPrefs.SetInt("gameGuide01", 1);
			UserProgress up = new UserProgress();
			up.setCarUpgrade(0, UserProgress.weaponType.machineGun, 4); up.setCarUpgrade(0, UserProgress.weaponType.tesal, 2); up.setCarUpgrade(0, UserProgress.weaponType.repair, 3);
			up.saveCarUpgradesToFile();
		}))
		{
			Assert.Contains("text StartScreen/medals1_txt: 5 DNA", p.Host.Show());
			Assert.Equal(0, Time.timeScale);
			Assert.True(Car.snap);
			Probe countdown = Watch(Bonus);
			string log = p.Run(Start, "wait 4");
			Assert.Equal(new object[] { "", "3", "2", "1", "GO!", "" }, countdown.Seen);
			Assert.False(Car.snap);
			Assert.True(Car.transform.position.y < 34);
			Assert.Null(GameObject.Find("Chopper"));
			Assert.Equal(4, Car.getMachineGunLevel());
			Assert.Equal(2, Car.getTeslaGunLevel());
			Assert.Equal(3, Car.getRepairRate());
			Assert.Equal(1700, GameObject.Find("Turret").GetComponent<Turret>().range);
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void OnTheShippedLevelTheCarMovedOntoTheMushroomLosesHealthAndTheMushroomDies()
	{
		using (Play p = new Play("game", () => PlayerPrefs.SetInt("gameGuide01", 1)))
		{
			ObstacleEnemy mushroom = UnityEngine.Object.FindObjectOfType<ObstacleEnemy>();
			int explosions = Pooled("MushroomExplosion");
			string log = p.Run(Start, "wait 4", "move CarBody 30 5", "wait 0.1");
			Assert.Equal(91, Car.getHealth()); // hit for 10, one point repaired since
			Assert.True(mushroom.isDead());
			Assert.False(mushroom.mesh.renderer.enabled);
			Assert.Equal(explosions - 1, Pooled("MushroomExplosion")); // its explosion, out of the pool
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void PedalsSetTheWheelTorqueAndSwipesTiltTheCar()
	{
		// Under the name of the mushroom tutorial's level, which has no mushroom here: its swipe help never comes up.
		using (Play p = Game(1, 0, new[] { 10, 20, 30 }, None, None, None, () => {
			File.Copy(Path.Combine(Application.dataPath, "assets", "test.wix"), Path.Combine(Application.dataPath, "assets", "rg01-l06.wix"), true);
			PlayerPrefs.SetString("level", "rg01-l06.wix");
		}))
		{
			string log = p.Run(Start, "wait 4");
			Probe torque = Watch(() => Car.frontWheel_L.motorTorque);
			log += p.Run("hold Accelerate_HUD 0.3");
			Assert.True((float)torque.Seen.Max() > 0);
			log += p.Run("hold Descelerate_HUD 0.3");
			Assert.True((float)torque.Seen.Min() < 0);
			Assert.Equal(0f, Car.frontWheel_L.motorTorque);
			log += p.Run("move CarBody 2 5.2 20", "swipe 1000 600 1000 300");
			Assert.True(Car.rightTilt);
			Assert.True(GameObject.Find("AARightTilt") != null);
			log += p.Run("swipe 1000 300 1000 600", "wait 1");
			Assert.False(Car.rightTilt);
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void EachWeaponFiresAtTheEnemyInRangeTakingItsHealthWhileAmmoRunsDown()
	{
		Action<BinaryWriter>[] pickups = { Pickup("MachineGunAmo", 50, 21, 5), Pickup("MissileAmo", 54, 21, 1), Pickup("TeslaAmo", 58, 21, 1), Pickup("MissileAmo", 62, 21, 1) };
		using (Play p = Game(1, 0, new[] { 10, 20, 30 }, new[] { Foe("Grass", 70, 21, 200, 30, 4, w => { }) }, pickups, None))
		{
			Enemy grass = GameObject.Find("Grass_0").GetComponent<Enemy>();
			string log = p.Run(Start, "wait 4");
			log += p.Run("move CarBody 50 21", "wait 0.1");
			Assert.Equal(0, Car.getCurrentWeapon());
			Assert.Contains("text HUD/Right_HUD/WeaponText_HUD: " + Car.getMachineGunAmo(), p.Host.Show());
			log += p.Run("wait 1");
			Assert.Equal(195, grass.health);
			Assert.Equal(-1, Car.getCurrentWeapon());
			log += p.Run("move CarBody 54 21", "wait 1.5");
			Assert.Equal(0, Car.getMissileGunAmo());
			Assert.Equal(165, grass.health);
			Assert.Equal(4, Pooled("Missile"));
			log += p.Run("move CarBody 58 21", "wait 0.2");
			Assert.Equal(0, Car.getTeslaGunAmo());
			Assert.Equal(105, grass.health);
			// The bolt between the car and the enemy (both at y 21) zigzags by the Perlin noise.
			Particle[] bolt = UnityEngine.Object.FindObjectOfType<TeslaBolt>().particleEmitter.particles;
			Assert.True(bolt.Length > 2 && bolt.Skip(1).All(b => Mathf.Abs(b.position.y - 21) > 1e-4f));
			// The missile, back in the pool, is taken again for the next shot and keeps one sound source.
			log += p.Run("move CarBody 62 21", "wait 2.5");
			Assert.Equal(75, grass.health);
			Assert.Equal(1, GameObject.Find("ObjectPool").transform.Cast<Transform>().Max(t => t.name == "Missile" ? t.gameObject.GetComponents<AudioSource>().Length : 0));
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void AnEnemyWakesWhenTheCarComesNearShootsTakesDamageAndDiesLeavingDNA()
	{
		// A dandelion of the desert (region 2's enemies wake there): a volley of "2" is one fast bullet at the car.
		Action<BinaryWriter> dandelion = Foe("Dandelion", 70, 21, 5, 25, 3, w => { w.Write(200f); w.Write(1f); w.Write(2); w.Write(1); });
		using (Play p = Game(1, 1, new[] { 10, 20, 30 }, new[] { dandelion }, new[] { Pickup("MachineGunAmo", 50, 21, 60) }, None))
		{
			DandelionEnemy enemy = GameObject.Find("Dandelion_0").GetComponent<DandelionEnemy>();
			string log = p.Run(Start, "wait 4");
			Probe shots = Watch(() => 6 - Pooled("Dandelion_bullet"));
			log += p.Run("move CarBody 50 21", "wait 2");
			Assert.Equal(1, shots.Seen.Max());
			Assert.Equal(94, Car.getHealth()); // a bullet of 7, and one point repaired since
			Assert.True(enemy.health < 50);
			Assert.Equal(4, Pooled("BirdBulletExplosion")); // its burst, back
			log += p.Run("wait 8");
			Assert.Equal(6, Pooled("Dandelion_bullet"));
			Assert.False(enemy.gameObject.activeSelf);
			Assert.Equal(10, Car.getDNA());
			Assert.Equal(8, Pooled("DNA_Icon"));
			Assert.Equal(4, Pooled("CactusExplosion"));
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void AJungleBladeShotToDeathPaysItsDNA()
	{
		// The jungle runs its blades and cacti; a blade of 2 is 20 once it starts.
		using (Play p = Game(1, 0, new[] { 10, 20, 30 }, new[] { Foe("Blade", 60, 21, 2, 30, 1, w => w.Write(3f)) }, new[] { Pickup("MachineGunAmo", 50, 21, 60) }, None))
		{
			BladeEnemy blade = GameObject.Find("Blade_0").GetComponent<BladeEnemy>();
			string log = p.Run(Start, "wait 4");
			log += p.Run("move CarBody 50 21", "wait 0.5");
			Assert.True(blade.health < 20);
			log += p.Run("wait 2");
			Assert.False(blade.gameObject.activeSelf);
			Assert.Equal(10, Car.getDNA());
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void PickupsChangeWhatTheCarHasAndSays()
	{
		// A mushroom of damage 7 between the ammo and the repair.
		Action<BinaryWriter>[] pickups = { Pickup("MachineGunAmo", 50, 21, 30), Pickup("Repair", 60, 21, 20), Pickup("Boost", 70, 21, 1), Pickup("Coins", 100, 21, 15), Pickup("DNATree", 110, 21, 5) };
		using (Play p = Game(1, 0, new[] { 10, 20, 30 }, new[] { Foe("Mushroom", 55, 21, 5, 10, 5, w => { }) }, pickups, None))
		{
			string log = p.Run(Start, "wait 4");
			log += p.Run("move CarBody 50 21", "wait 0.1");
			Assert.Contains("text Main Camera/BonusText: Automated Fire!", p.Host.Show());
			Assert.Contains("text HUD/Right_HUD/WeaponText_HUD: 30", p.Host.Show());
			log += p.Run("move CarBody 55 21", "wait 0.1");
			Assert.Equal(94, Car.getHealth()); // hit for 7, one point repaired since
			log += p.Run("move CarBody 60 21", "wait 0.1");
			Assert.Contains("text Main Camera/BonusText: Repair!", p.Host.Show());
			Assert.Equal(100, Car.getHealth()); // 94 and 20 repaired, kept at 100
			log += p.Run("move CarBody 70 21", "wait 0.1");
			Assert.Contains("text Main Camera/BonusText: Boost!", p.Host.Show());
			log += p.Run("wait 0.5");
			Assert.True(Car.transform.position.x > 71.5);
			log += p.Run("move CarBody 100 21", "wait 0.1");
			Assert.Equal(15, Car.getAptaFunds());
			log += p.Run("move CarBody 110 21", "wait 0.1");
			Assert.Equal(5, Car.getDNA());
			Assert.Equal(5, Pooled("DNA_Icon"));
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void HazardsActOnTheCar()
	{
		Action<BinaryWriter>[] hazards = {
			Hazard(4, 100, 11, w => { V(w, 0, 10, 0); w.Write(20); w.Write(-500); w.Write(0); w.Write(30); }), // a snowball 10 above its base, pushed back
			Hazard(5, 150, 35, w => { V(w, 1, 1, 1); w.Write(30); }), // a stalactite
			Hazard(1, 200, 21, w => w.Write(6000)), // wind
			Hazard(6, 250, 20, w => { }) }; // slow ice
		using (Play p = Game(1, 0, new[] { 10, 20, 30 }, None, None, hazards))
		{
			string log = p.Run(Start, "wait 4");
			log += p.Run("move CarBody 80 21", "wait 2.5");
			Assert.Equal(81, Car.getHealth()); // hit for 20, one point repaired since
			Assert.False(GameObject.Find("IceBall").collider.enabled);
			Transform stalactite = GameObject.Find("Stalactite_1").transform;
			log += p.Run("move CarBody 150 21", "wait 0.1");
			Assert.False(stalactite.rigidbody.isKinematic);
			Assert.True(stalactite.position.y < 30);
			log += p.Run("wait 1");
			Assert.True(Car.getHealth() <= 81 - 30);
			log += p.Run("move CarBody 200 21", "wait 0.3");
			Assert.True(Car.rigidbody.velocity.y > 5);
			log += p.Run("move CarBody 255 21 20", "wait 0.2");
			Assert.True(Car.rigidbody.velocity.x < 5);
			Assert.DoesNotContain("[exception]", log);
		}
	}

	/// <summary>A swipe from an object's point on screen, dx pixels to the right.</summary>
	static string Slide(Play p, string name, float dx)
	{
		Vector3 s = p.Host.ScreenPointOf(GameObject.Find(name));
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "swipe {0} {1} {2} {1}", s.x, Screen.height - s.y, s.x + dx);
	}

	[Fact]
	public void PauseMenuSetsVolumesClosesRestartsAndQuits()
	{
		using (Play p = Game())
		{
			string log = p.Run(Start, "wait 4", "tap Pause_HUD");
			Assert.True(Play.Active("InGameMenu_HUD"));
			Assert.Equal(0, Time.timeScale);
			log += p.Run(Slide(p, "inGameMenu_musicSlider", 60), Slide(p, "inGameMenu_sfxSlider", 40));
			Assert.Equal(60, PlayerPrefs.GetInt("music"));
			Assert.Equal(40, PlayerPrefs.GetInt("sfx"));
			Assert.Equal(0.6f, GameObject.Find("MainLoop").GetComponent<GameLoop>().mainmusic_Source.volume, 3);
			log += p.Run("tap inGame_close_HUD", "wait 0.1");
			Assert.False(Play.Active("InGameMenu_HUD"));
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(0.4f, Car.sfx_Engine.volume, 3);
			log += p.Run("tap Pause_HUD", "tap inGameMenu_restart_HUD-");
			Assert.Contains("text StartScreen/medals1_txt: 10 DNA", p.Host.Show());
			log += p.Run(Start, "wait 4", "tap Pause_HUD", "tap inGameMenu_quit_HUD-");
			Assert.Contains("[scene] loaded 1 menu", log);
			Assert.True(Play.Active("levelScreen"));
			Assert.DoesNotContain("[exception]", log.Substring(0, log.IndexOf("[scene] loaded 1")));
			p.Host.Start("game");
			Assert.Contains("[scene] loaded 1 menu", p.Run(Start, "wait 4", "tap Pause_HUD", "tap inGameMenu_acheivment_HUD-"));
			Assert.True(Play.Active("mainMenuScreen"));
			Assert.Equal(1, Time.timeScale);
		}
	}

	static string Win(Play p) { return p.Run("move CarBody 30 9", "wait 3.5"); }

	[Fact]
	public void TheEndLineShowsAndRecordsTheResultAndItsButtonsGoWhereTheySay()
	{
		using (Play p = Game(1, 0, new[] { 5, 10, 15 }, None, new[] { Pickup("DNATree", 110, 21, 12), Pickup("Coins", 120, 21, 40) }, None))
		{
			string log = p.Run(Start, "wait 4");
			log += p.Run("move CarBody 110 21", "wait 0.1");
			log += p.Run("move CarBody 120 21", "wait 0.1") + Win(p);
			string show = p.Host.Show();
			Assert.Contains("text GUICamera/StatScreen/dnaText: 12", show);
			Assert.Contains("text GUICamera/StatScreen/fundsText: 46", show); // three for each DNA above the second medal's 10, and the coins
			Assert.True(Play.Active("StatScreen/medal2") && !Play.Active("StatScreen/medal3"));
			UserProgress up = new UserProgress();
			Assert.Equal(2, up.getMedalion(0, 0));
			Assert.Equal(46u, up.getAptaFundsFromFile());
			log += p.Run("tap StatScreen/resetButton");
			Assert.Contains("text StartScreen/medals1_txt: 5 DNA", p.Host.Show());
			log += p.Run(Start, "wait 4") + Win(p) + p.Run("tap StatScreen/upgradeButton");
			Assert.True(Play.Active("upgradesScreen"));
			Assert.Equal(2, new UserProgress().getMedalion(0, 0));
			p.Host.Start("game");
			log += p.Run(Start, "wait 4") + Win(p) + p.Run("tap StatScreen/quitButton");
			Assert.False(Play.Active("Levelsthumbs-1/lockKey"));
			Assert.True(Play.Active("Levelsthumbs-2/lockKey"));
			Assert.DoesNotContain("[exception]", log.Substring(0, log.IndexOf("[scene] loaded 1")));
			p.Host.Start("game");
			GameLoop loop = GameObject.Find("MainLoop").GetComponent<GameLoop>();
			loop.tutorialLevel = true;	// a tutorial level fades to black in a second (one fade), and goes on to its storyboard
			Probe fade = Watch(() => loop.black_img.renderer.material.color.r);
			string tutorial = p.Run(Start, "wait 4") + Win(p) + p.Run("wait 2");
			Assert.True((float)fade.Seen.Min() < 0.05f);
			Assert.Single(tutorial.Split('\n'), l => l.Contains("Storyboard01"));
		}
	}

	/// <summary>Off the level's bottom: the game takes 50 health a frame there.</summary>
	static string Lose(Play p) { return p.Run("move CarBody 10 -40", "wait 3"); }

	[Fact]
	public void AtZeroHealthTheCarExplodesAndTheGameOverButtonsGoWhereTheySay()
	{
		using (Play p = Game())
		{
			string log = p.Run(Start, "wait 4");
			log += p.Run("move CarBody 10 -40", "wait 0.1");
			Assert.Equal(0, Car.getHealth());
			Assert.True(Play.Active("CarBody/FakeWheels") && !Play.Active("InGameGameOver_HUD"));
			log += p.Run("wait 3");
			Assert.True(Play.Active("InGameGameOver_HUD"));
			log += p.Run("tap GameOver_restart_HUD", "wait 0.1");
			Assert.False(Play.Active("InGameGameOver_HUD"));
			Assert.Equal(100, Car.getHealth());
			log += p.Run(Start, "wait 4") + Lose(p) + p.Run("tap GameOver_Upgrade_HUD");
			Assert.True(Play.Active("upgradesScreen"));
			p.Host.Start("game");
			log += p.Run(Start, "wait 4") + Lose(p) + p.Run("tap GameOver_quit_HUD");
			Assert.True(Play.Active("levelScreen"));
			Assert.DoesNotContain("[exception]", log.Substring(0, log.IndexOf("[scene] loaded 1")));
		}
	}

	static string Shown(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }

	[Fact]
	public void TheTimedTypeShowsAndCountsItsTimeAndRecordsTheBestTime()
	{
		using (Play p = Game(0, 0, new[] { 30, 60, 90 }, None, new[] { Pickup("DNATree", 110, 21, 5) }, None, () => PlayerPrefs.SetString("lvlname", "Sand Dash")))
		{
			string show = p.Host.Show();
			Assert.Contains("text StartScreen/En/levelname_txt: SAND DASH", show);
			Assert.Contains("text StartScreen/En/medals3_txt: 00:30:00", show);
			Assert.Contains("text StartScreen/En/medals1_txt: 01:30:00", show);
			Assert.False(Play.Active("StartScreen/En/PreviousTimeIcon"));
			string log = p.Run(Start, "wait 4.5");
			Assert.StartsWith("00:01:", Shown("HUD/time_txt"));
			log += p.Run("move CarBody 110 21", "wait 0.5");
			Assert.StartsWith("00:00:", Shown("HUD/time_txt")); // a DNA tree takes 5 seconds off, down to none
			log += Win(p);
			string time = Shown("StatScreen/timeText");
			Assert.StartsWith("00:00:", time);
			float best = new UserProgress().getBestTime(0, 0);
			Assert.True(best > 0 && best < 1);
			log += p.Run("tap StatScreen/resetButton");
			Assert.Equal(time, Shown("StartScreen/En/PreviousTimeIcon/previousTime"));
			Assert.DoesNotContain("[exception]", log);
		}
	}
}
