using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The level editor through its windows, at their start places. The camera sees world (40, 10) at the
/// screen's middle, 13.3 pixels a unit; the start line runs from (0, 4.4) to (20, 4.4). The first palette
/// button is at (55, 92), the next ones 50 pixels to the right; a piece dropped at (1270, 470) goes in
/// before the end line. Presses less than 0.2 s apart are a double click, which empties the selection.
/// </summary>
public class EditorTests
{
	const string Flat = "drag 55 92 1270 470", Hill = "drag 105 92 1270 470", EnemiesTab = "click 262 20", CollectablesTab = "click 363 20";
	const string Save = "click 80 136", SaveName = "click 250 105", SaveButton = "click 250 171", Ok = "click 665 497", FirstFile = "click 225 85";
	// A pressed window comes to the top. The palette window lies over the Load button and the main window
	// over the first palette buttons: a press on the foot of the one brings it to the top first.
	const string Main = "click 80 545", Load = "click 80 115", Palette = "click 700 50";

	static EditorLoop Editor { get { return GameObject.Find("MainLoop").GetComponent<EditorLoop>(); } }
	static string Names(List<GameObject> l) { return string.Join(" ", l.Select(g => g.name)); }

	/// <summary>Each placed object by its prefab, place and the fields the level file keeps.</summary>
	static string Level()
	{
		EditorLoop e = Editor;
		return string.Join(" ", e.groundArray.Concat(e.enemyArray).Concat(e.collectablesArray).Select(g => g.name.Split('_')[0] + g.transform.position
			+ (g.GetComponent<Ground>() != null ? g.GetComponent<Ground>().flipped + "" : "") + (g.GetComponent<Enemy>() != null ? g.GetComponent<Enemy>().health + "" : "")
			+ (g.GetComponent<Collectible>() != null ? g.GetComponent<Collectible>().toAdd + "" : "")));
	}

	[Fact]
	public void PalettesListTheLevelObjectsOfTheirKindAndRegion()
	{
		using (Play p = new Play("editor"))
		{
			string log = p.Run("show", EnemiesTab, "show", "click 80 477", "click 1125 290", "click 15 20", "show");
			Assert.Contains("== Ground Elements == [[ground-Flat]] [[ground-Hill]] [[ground-Slope]] [[air-Ledge]] ==", log);
			Assert.Contains("== Enemies Elements == [[Grass]] [[Mushroom]] [[Blade]] ==", log);
			// Region 2 (the desert): its own dune and the pieces of all regions, and its start line.
			Assert.Contains("== Ground Elements == [[ground-Flat]] [[ground-Dune]] [[air-Ledge]] ==", log);
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void APieceDraggedFromThePaletteSnapsIntoTheChain()
	{
		using (Play p = new Play("editor"))
		{
			// The hill dropped over the start line's right half goes in after it, before the flat.
			string log = p.Run(Flat, "drag 105 92 307 475");
			Assert.Equal("startLine ground-Hill_1 ground-Flat_0 endLine", Names(Editor.groundArray));
			Assert.Equal(new Vector3(40, 9.4f, 0), Editor.groundArray[2].transform.position);
			Assert.Equal(new Vector3(60, 9.4f, 0), Editor.groundArray[3].transform.position);
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void AClickSelectsAndASwipeMovesTheSelection()
	{
		using (Play p = new Play("editor"))
		{
			string log = p.Run(Flat, Hill, "click 507 488");
			Assert.Equal("ground-Flat_0", Names(Editor.curSelObjs));
			// The editor reads a touch for the drag (as on the tablet): the flat goes after the hill.
			log += p.Run("wait 0.3", "swipe 507 488 1000 450");
			Assert.Equal("startLine ground-Hill_1 ground-Flat_0 endLine", Names(Editor.groundArray));
			log += p.Run(EnemiesTab, "drag 55 92 700 380", "wait 0.3", "click 700 353", "wait 0.3", "swipe 700 353 800 300");
			Assert.Equal(new Vector3(52, 17.5f, 0), Editor.enemyArray[0].transform.position);
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void KeysFlipDeleteAndDuplicateTheSelection()
	{
		using (Play p = new Play("editor"))
		{
			string log = p.Run(Hill, "click 507 480", "key F");
			Assert.True(Editor.groundArray[1].GetComponent<Ground>().flipped);
			Assert.Equal(new Vector3(40, -0.6f, 0), Editor.groundArray[2].transform.position);
			log += p.Run("key Delete");
			Assert.Equal("startLine endLine", Names(Editor.groundArray));
			log += p.Run(CollectablesTab, "drag 55 92 1000 300", "wait 0.3", "click 1000 300", "key D");
			Assert.Equal("Coins_1 Coins_1(Clone)", Names(Editor.collectablesArray));
			Assert.Equal(new Vector3(67, 22.5f, 0), Editor.collectablesArray[1].transform.position);
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void ThePropertiesWindowEditsTheSelectedEnemy()
	{
		using (Play p = new Play("editor"))
		{
			// The window is brought to the top, then its health and search radius fields are typed in.
			string log = p.Run(EnemiesTab, "drag 55 92 700 380", "wait 0.3", "click 700 353", "wait 0.3", "click 1200 500", "wait 0.3", "click 1190 265", "type 12a");
			Enemy enemy = Editor.enemyArray[0].GetComponent<Enemy>();
			Assert.Equal(12, enemy.health);
			// The radius field drops the letters too.
			log += p.Run("wait 0.3", "click 1190 305", "type 4x");
			Assert.Equal(4, enemy.searchRadius);
			// Two blades selected (a double click lets the grass go): their rest time is written only by Apply.
			log += p.Run("wait 0.3", Palette, "drag 155 92 900 380", "drag 155 92 1000 380", "wait 0.3", "click 640 700", "click 640 700", "wait 0.3", "click 900 353", "wait 0.3", "click 1000 353", "wait 0.3");
			Assert.Equal("Blade_1 Blade_2", Names(Editor.curSelObjs));
			Assert.All(Editor.curSelObjs, b => Assert.Equal(3, b.GetComponent<BladeEnemy>().restTime));
			// In the ice region, a snowball alone in the selection (the wind field let go): its fields keep the point and the minus.
			log += p.Run("wait 0.3", "click 640 700", "click 640 700", "click 80 477", "click 1150 290", "click 80 477", "click 767 20", Palette, "drag 55 92 1000 300", "drag 155 92 700 300", "wait 0.3",
				"click 1000 300", "wait 0.3", "click 700 167", "wait 0.3", "click 1000 300", "wait 0.3", "click 1150 305", "type -2.5", "wait 0.3", "click 1190 345", "type 2.5", "wait 0.1");
			Snowball snowball = Editor.natureArray[1].GetComponent<Snowball>();
			Assert.Equal(new Vector2(-2.5f, 0), snowball.pushForce);
			Assert.Equal(2.5f, snowball.distanceToShake);
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void LevelPropertiesAndTheGameTypeAreSavedWithTheLevel()
	{
		using (Play p = new Play("editor"))
		{
			string log = p.Run("click 80 345", "click 80 477", "click 1170 245", "type Jungle Run", "click 1125 290", "click 1110 352", "type 15",
				"click 1230 352", "type 4x", "click 1170 518", "type 150", "click 1170 558", "type 2.5x", Save, SaveName, "type Arena.wix", SaveButton, Ok,
				"click 80 365", "click 80 477", "click 1080 290", "click 1170 245", "type other", Main, Load, FirstFile, "click 80 477", "show");
			Assert.Contains("Jungle Run f: Arena.wix", log);
			Assert.Contains("[ ] Time Based [x] Adventure [ ] Stunt", log);
			Assert.Contains("[ ] 1 [x] 2 [ ] 3 [ ] 4 [ ] 5 Needed Number of DNA to get: 1 Star <15> 2 Star <20> 3 Star <4>", log);
			Assert.Contains("Default Health <150> Default Boost <2.5>", log);
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void SaveClearAndLoadGiveBackTheSameLevel()
	{
		using (Play p = new Play("editor"))
		{
			string log = p.Run(Flat, Hill, "click 507 488", "key F", EnemiesTab, "drag 55 92 700 380", "wait 0.3", "click 700 353", "wait 0.3",
				"click 1200 500", "wait 0.3", "click 1190 265", "type 7", CollectablesTab, "drag 355 92 850 380", "drag 55 92 1000 300");
			string level = Level();
			log += p.Run(Save, SaveName, "type Arena.wix", SaveButton, Ok, "click 80 157");
			Assert.True(File.Exists(Path.Combine(p.Dir, "data", "assets", "Arena.wix")));
			Assert.Equal("startLine(0.0, 4.4, 0.0)False endLine(20.0, 4.4, 0.0)False", Level());
			log += p.Run(Main, Load, "show", FirstFile);
			Assert.Contains("== Load Level == [Arena.wix]", log);
			Assert.Equal(level, Level());
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void SavingOverALevelNeedsTheOverrideTick()
	{
		using (Play p = new Play("editor"))
		{
			string log = p.Run(Save, SaveName, "type Arena.wix", SaveButton, Ok, Palette, Flat, SaveButton, "show");
			Assert.Contains("\"Arena.wix\" already exists. Tick Override/replace file to replace it.", log);
			long size = new FileInfo(Path.Combine(p.Dir, "data", "assets", "Arena.wix")).Length;
			log += p.Run(Ok, "click 250 133", SaveButton);
			Assert.True(new FileInfo(Path.Combine(p.Dir, "data", "assets", "Arena.wix")).Length > size);
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void TheAutoSaveIsTheLastBackup()
	{
		using (Play p = new Play("editor"))
		{
			string log = p.Run(Flat, "wait 5", "click 80 157", Main, Load, "click 234 272");
			Assert.True(File.Exists(Path.Combine(p.Dir, "data", "assets", "autoback-0")));
			Assert.Equal("startLine ground-Flat_0 endLine", Names(Editor.groundArray));
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void TestPlayRunsTheGameOnTheLevelAndStopReturnsToEditing()
	{
		using (Play p = new Play("editor"))
		{
			string log = p.Run("click 80 200", "show");
			Assert.Contains("You need to draw some stuff first! car can't spawn on an empty scene...", log);
			log += p.Run(Ok, Palette, Flat, "click 80 200", "wait 1", "show");
			Assert.Contains("gui: == Testing... == [Reset] [Stop]", log);
			Assert.True(Editor.GetComponent<GameLoop>().enabled);
			Assert.NotNull(GameObject.Find("CarBody"));
			log += p.Run("click 70 210", "show");
			Assert.False(Editor.GetComponent<GameLoop>().enabled);
			Assert.Null(GameObject.Find("CarBody"));
			Assert.Contains("gui: == Main ==", log);
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void TestPlayStartsTheEnemiesAndStopGivesTheLevelBack()
	{
		using (Play p = new Play("editor"))
		{
			// A sky level with a collapsing ground, a dabora (health 10, its start in the test scales that by 10) and a bird flock before it.
			string log = p.Run("click 80 477", "click 1185 290", "click 80 477", Palette, Flat, "drag 255 92 1270 470", EnemiesTab, "drag 55 92 700 380", "click 464 20", "drag 105 92 600 470",
				Save, SaveName, "type Before.wix", SaveButton, Ok);
			System.Func<int> tiles = () => GameObject.FindGameObjectWithTag("FallingGround").GetComponentsInChildren<CollapsableGround>().Length;
			System.Func<int> dropped = () => GameObject.FindGameObjectWithTag("FallingGround").GetComponentsInChildren<CollapsableGround>().Count(t => !t.rigidbody.isKinematic);
			string before = Path.Combine(p.Dir, "data", "assets", "Before.wix");
			GameObject[] birds = GameObject.FindGameObjectWithTag("BirdFlocks").GetComponent<BirdFlock>().birds;
			string places = string.Join(" ", birds.Select(b => b.transform.position));
			// The car comes near: the dabora turns to it and the birds fly off; on the second tile (x 47.5) it sets all
			// four falling, and in the second test (which takes a new sky) that tile, released as a wheel on it does, again.
			log += p.Run("click 80 200", "wait 1", "move CarBody 40 8", "wait 4", "move CarBody 47.5 6", "wait 1.5");
			Assert.Equal(100, Editor.enemyArray[0].GetComponent<Enemy>().health);
			Assert.NotEqual(places, string.Join(" ", birds.Select(b => b.transform.position)));
			Assert.Equal(4, tiles());
			Assert.Equal(4, dropped());
			log += p.Run("click 70 210", "wait 0.3", "click 80 200", "wait 1");
			GameObject.FindGameObjectWithTag("FallingGround").GetComponentsInChildren<CollapsableGround>()[1].releaseBodyAfter();
			log += p.Run("wait 1.5");
			Assert.Equal(4, dropped());
			log += p.Run("click 70 210", "wait 0.3");
			Assert.Equal(places, string.Join(" ", birds.Select(b => b.transform.position)));
			Assert.Equal(4, tiles());
			log += p.Run(SaveName, "type After.wix", SaveButton, Ok);
			Assert.Equal(File.ReadAllBytes(before), File.ReadAllBytes(Path.Combine(p.Dir, "data", "assets", "After.wix")));
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void TheBridgeAndTheBuildingAreSavedAndLoadedBack()
	{
		using (Play p = new Play("editor"))
		{
			// In the sky, after the pieces of all regions: the bridge, its right snap's handle dragged two steps
			// longer, and the building after it, selected (the selection emptied first) and given 3 floors.
			string log = p.Run("click 80 477", "click 1185 290", "click 80 477", Palette, "drag 155 92 1270 470", "drag 205 92 1270 470", "wait 0.3",
				"drag 640 470 720 470", "wait 0.3", "click 1190 136", "wait 0.3", "click 850 488", "wait 0.3", "click 1200 590", "wait 0.3", "click 1190 272", "type 3",
				"wait 0.3", "click 1190 298");
			System.Func<string> pieces = () => string.Join(" ", Editor.groundArray.Select(g => g.name.Split('_')[0] + g.transform.FindChild("rightSnap").position
				+ g.transform.childCount + (g.GetComponent<BuildingBlock>() != null ? " floors " + g.GetComponent<BuildingBlock>().floors : "")));
			string level = pieces();
			// The bridge's mesh, snaps, left end and 9 planks; the building's mesh, snaps, two blocks and 3 floors.
			Assert.Contains("ground-Bridge(45.8, 4.4, 0.0)13 ground-Building(65.8, 4.4, 0.0)8 floors 3", level);
			// The planks are spaced evenly between the ends, the last one short of the far end.
			List<GameObject> bridge = Editor.groundArray[1].GetComponentInChildren<dragBridge>().BridgeElementsArray;
			Assert.Equal(bridge[1].transform.position.x - bridge[0].transform.position.x, bridge[bridge.Count - 1].transform.position.x - bridge[bridge.Count - 2].transform.position.x, 1);
			log += p.Run(Main, Save, SaveName, "type Bridge.wix", SaveButton, Ok, "click 80 157", Main, Load, FirstFile);
			Assert.Equal(level, pieces());
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void AnalyticsCountTheLevelAndLayersHideIt()
	{
		using (Play p = new Play("editor"))
		{
			string log = p.Run(Flat, EnemiesTab, "drag 55 92 700 380", CollectablesTab, "drag 355 92 850 380", "click 80 421", "click 80 391", "click 200 469", "show");
			Assert.Contains("Enemy Number: [1] -> total health: [3] -> total DNA: [5] Total tree: [1] -> DNA: [5] Total DNA in Scene: [10]", log);
			Assert.False(Editor.enemyArray[0].activeSelf);
			Assert.True(Editor.collectablesArray[0].activeSelf);
			log += p.Run("click 200 381", "click 200 381");
			Assert.False(Editor.groundArray[1].activeSelf);
			Assert.False(Editor.collectablesArray[0].activeSelf);
			// With the Layers window open, the obstacle, stunt and nature palettes still make their pieces.
			log += p.Run("click 565 20", Palette, "drag 55 92 700 380", "click 666 20", Palette, "drag 55 92 800 380", "click 767 20", Palette, "drag 55 92 900 380");
			Assert.Equal("Barrel_3 Loop_4 WindForceField_5", Names(Editor.obstaclesArray.Concat(Editor.stuntsArray).Concat(Editor.natureArray).ToList()));
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void TheSelectionWindowAndTheRandomLevel()
	{
		using (Play p = new Play("editor"))
		{
			string log = p.Run(EnemiesTab, "drag 55 92 507 475", "drag 105 92 640 475", "wait 0.3", "click 507 448", "wait 0.3", "click 640 448", "wait 0.3");
			Assert.Equal("Grass_0 Mushroom_1", Names(Editor.curSelObjs));
			log += p.Run("click 1256 184");
			Assert.Equal("Mushroom_1", Names(Editor.curSelObjs));
			log += p.Run("wait 0.3", "click 1232 158");
			Assert.Empty(Editor.curSelObjs);
			log += p.Run("click 80 520");
			Assert.InRange(Editor.groundArray.Count, 33, 52);
			Assert.Equal("endLine", Editor.groundArray.Last().name);
			Assert.DoesNotContain("[exception]", log);
		}
	}

	[Fact]
	public void TheShippedFirstLevelLoadsInTheEditor()
	{
		using (Play p = new Play("editor"))
		{
			string log = p.Run(Main, Load, "show", "click 225 105", "show");
			Assert.Contains("== Load Level == [GameLevels.wix] [rg01-l01.wix] [rg01-l02.wix]", log);
			Assert.Contains("Jungle 01 f: rg01-l01.wix", log);
			Assert.Equal("startLine ground-Flat_0 ground-Hill_1 ground-Flat_2 ground-Slope_3 endLine", Names(Editor.groundArray));
			Assert.Equal("Mushroom_4 Blade_5 Grass_6", Names(Editor.enemyArray));
			Assert.Equal(3, Editor.getTotalTree());
			Assert.DoesNotContain("[exception]", log);
		}
	}
}
