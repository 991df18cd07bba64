using System;
using System.Globalization;
using System.Linq;

/// <summary>
/// The level objects under "Prefabs/": what the editor's palettes list (gameManager.fillInInitArrays sorts
/// them by their script and region) and what gameManager.loadLevel makes, in the editor and in the game.
/// A ground piece is chained by its "leftSnap" and "rightSnap"; its "mesh" sits at the right snap and
/// reaches back to the left one, so that the flip of loadLevel and the editor mirrors it in place.
/// </summary>
public static partial class Tables
{
	static void LevelPrefabs()
	{
		Empty("Ground.linkedAirParent", "Ground.linkedAirChild", "Enemy.sfx_Source", "Collectible.sfx_Source");
		foreach (string region in new[] { "Jungle", "Desert", "Ice", "Sky" })
		{
			Piece("StartLevel-" + region, "Ground {notDetectable=true}", 20, 0);
			Piece("EndLevel-" + region, "Ground {notDetectable=true}", 20, 0, "EndLevel-" + region + "/endCollider: BoxCollider {localPosition=10 5 0, localScale=1 1 1, size=4 10 6, isTrigger=true}");
		}
		Piece("ground-Flat", "Ground {ObjectRegionNumber=all_regions}", 20, 0);
		Piece("ground-Hill", "Ground", 20, 5);
		Piece("ground-Slope", "Ground", 20, -5);
		Piece("ground-Dune", "Ground {ObjectRegionNumber=region2}", 20, 3);
		Piece("air-Ledge", "Ground {AirTypeGround=true, ObjectRegionNumber=all_regions}", 10, 0);

		Foe("Dandelion", "DandelionEnemy {health=5, damage=5, searchRadius=40, killScore=10, ObjectRegionNumber=region2}", "Dandelion/shootingHead: MeshRenderer");
		Foe("Grass", "GrassEnemy {health=3, damage=3, searchRadius=10, killScore=5}");
		Foe("Mushroom", "ObstacleEnemy {isTrigger=true, health=5, damage=10, searchRadius=10, killScore=5, idle=MushroomIdle}", "Mushroom/mesh: MeshRenderer");
		Foe("ZombieBird", "ZombieBirdEnemy {health=4, damage=5, searchRadius=50, killScore=15, bulletSpeed=2, PositionZValue=0, ObjectRegionNumber=region3}");
		Foe("Cactus", "CactusEnemy {health=6, damage=5, searchRadius=40, killScore=10, ObjectRegionNumber=region2}", Spawns("Cactus", 6));
		Foe("Cactus02", "Cactus02Enemy {health=8, damage=6, searchRadius=45, killScore=12, numberOfBullets=3, ObjectRegionNumber=region3}", Spawns("Cactus02", 3));
		Foe("Driller", "DrillerEnemy SphereCollider {health=20, damage=10, searchRadius=20, killScore=10, ObjectRegionNumber=region2}", "Driller/DrillerHead01: MeshRenderer", "Driller/DrillerHead02: MeshRenderer");
		Foe("Blade", "BladeEnemy SphereCollider {health=6, damage=10, searchRadius=20, killScore=10}", "Blade/DrillerHead: MeshRenderer");
		Foe("Dabora", "DaboraEnemy {health=10, damage=20, searchRadius=30, killScore=20, ObjectRegionNumber=region4}",
			"Dabora/DaboraNeck: DaboraNeck BoxCollider {localPosition=0 6 0, localScale=1 1 1, size=1 4 1, dabora=Dabora}",
			"Dabora/DaboraHead: DaboraMouth BoxCollider {localPosition=0 9 0, localScale=1 1 1, size=3 2 2, dabora=Dabora}");

		Pickup("Coins", "Coins {toAdd=10}");
		Pickup("Boost", "Boost {toAdd=25}");
		Pickup("Repair", "Repair {toAdd=20}");
		Pickup("MachineGunAmo", "MachineGunAmo {toAdd=50}");
		Pickup("MissileAmo", "MissileAmo {toAdd=5}");
		Pickup("TeslaAmo", "TeslaAmo {toAdd=3}");
		Prefab("Prefabs/DNATree",
			"DNATree: DNATree SphereCollider Animation {" + Root + " radius=3, isTrigger=true, toAdd=5, floating=false, ObjectRegionNumber=all_regions}",
			"DNATree/trunk: MeshRenderer TrailRenderer",
			"DNATree/dna1: MeshRenderer", "DNATree/dna1/glow: ParticleEmitter",
			"DNATree/dna2: MeshRenderer", "DNATree/dna2/glow: ParticleEmitter",
			"DNATree/dna3: MeshRenderer", "DNATree/dna3/glow: ParticleEmitter");

		Prefab("Prefabs/Palm", "Palm: enviroment {localScale=0.1 0.1 0.1, PositionZValue=5, ObjectRegionNumber=all_regions}",
			"Palm/mesh: MeshRenderer BoxCollider {localPosition=0 50 0, localScale=1 1 1, size=40 100 10}");
		Prefab("Prefabs/Barrel", "Barrel: Obstacles Rigidbody BoxCollider {" + Root + " size=2 2 2, ObjectRegionNumber=all_regions}");
		Prefab("Prefabs/Loop", "Loop: Stunts {ObjectRegionNumber=all_regions}", "Loop/mesh: MeshRenderer BoxCollider {localPosition=0 5 0, localScale=1 1 1, size=10 10 6}");

		Prefab("Prefabs/WindForceField", "WindForceField: WindForce BoxCollider {" + Root + " size=6 20 6, isTrigger=true, force=60, ObjectRegionNumber=all_regions}");
		Prefab("Prefabs/SandStorm", "SandStorm: Nature BoxCollider {" + Root + " size=30 20 6, isTrigger=true, damage=1, ObjectRegionNumber=region2}");
		Prefab("Prefabs/IceStorm", "IceStorm: IceStorm BoxCollider {" + Root + " size=30 20 6, isTrigger=true, damage=1, ObjectRegionNumber=region3}");
		Prefab("Prefabs/SnowBall", "SnowBall #FallingObjects: Snowball {damage=20, distanceToShake=30, ObjectRegionNumber=region3}",
			"SnowBall/IceBall: MeshRenderer Rigidbody SphereCollider {localPosition=0 10 0, localScale=1 1 1, radius=2, isKinematic=true}");
		Prefab("Prefabs/StalactiteBig", "StalactiteBig #FallingObjects: Stalactite Rigidbody BoxCollider SphereCollider {" + Root + " size=2 6 2, isTrigger=true, radius=1, isKinematic=true, damage=30, ObjectRegionNumber=region3}",
			"StalactiteBig/mesh: MeshRenderer");
		Prefab("Prefabs/SlowIce", "SlowIce: SlowIce {ObjectRegionNumber=region3}", "SlowIce/ice: BoxCollider {localPosition=10 0 0, localScale=1 1 1, size=20 2 6, isTrigger=true}");
		Prefab("Prefabs/SlowRubble", "SlowRubble: SlowIce {ObjectRegionNumber=region4}", "SlowRubble/rubble: BoxCollider {localPosition=10 0 0, localScale=1 1 1, size=20 2 6, isTrigger=true}");

		// Last, so that the buttons before them keep their places. The sky's bridge: dragBridge on its right snap
		// lays planks between its two ends, and the snap's handle, in front of the road, drags it longer.
		Piece("ground-Bridge", "Ground {ObjectRegionNumber=region4}", 20, 0, "ground-Bridge/leftEnd: Rigidbody {isKinematic=true}",
			"ground-Bridge/rightSnap/rightEnd: Rigidbody HingeJoint {isKinematic=true}",
			"ground-Bridge/rightSnap: dragBridge BoxCollider {center=0 0 -4, size=2 2 2, BridgeElement=Prefabs/Bridge-joint, BridgeElementsArray=ground-Bridge/leftEnd ground-Bridge/rightSnap/rightEnd}");
		Prefab("Prefabs/Bridge-joint", "Bridge-joint: Rigidbody HingeJoint BoxCollider MeshRenderer {" + Root + "size=2.9 0.5 3}");
		// The building: its floors are copies of BottomBlock, stacked below it by the height from it to TopBlock.
		Piece("ground-Building", "BuildingBlock Ground {ObjectRegionNumber=region4}", 20, 0, "ground-Building/BottomBlock: MeshRenderer {localPosition=10 -6 0}",
			"ground-Building/TopBlock {localPosition=10 -2 0}", "ground-Building {BottomBlock=ground-Building/BottomBlock, TopBlock=ground-Building/TopBlock, Parent=ground-Building}");
		// The ground that falls: tiles under its mesh, each released by the wheels on it (its top is above the mesh's).
		Piece("ground-Collapse", "Ground {ObjectRegionNumber=region4}", 20, 0, new[] { "ground-Collapse #FallingGround" }.Concat(Enumerable.Range(0, 4).Select(i =>
			"ground-Collapse/mesh/tile" + i + ": CollapsableGround Rigidbody BoxCollider MeshRenderer {localPosition=" + N(5 * i - 17.5f) + " 0 0, localScale=1 1 1, center=0 -0.9 0, size=5 2 4, isKinematic=true}")).ToArray());
		// The bird flock, a decoration of every region: the car in its trigger sets its birds flying.
		Prefab("Prefabs/BirdFlock", "BirdFlock #BirdFlocks: BirdFlock BoxCollider {" + Root + "center=0 3 0, size=10 6 6, isTrigger=true, ObjectRegionNumber=all_regions}",
			"BirdFlock/bird0: Animation MeshRenderer {localPosition=-3 1 0}", "BirdFlock/bird1: Animation MeshRenderer {localPosition=0 2 0}", "BirdFlock/bird2: Animation MeshRenderer {localPosition=3 1 0}",
			"BirdFlock {birds=BirdFlock/bird0 BirdFlock/bird1 BirdFlock/bird2}");
	}

	/// <summary>A piece of ground from its left snap (the origin) to its right snap at (dx, dy).</summary>
	static void Piece(string name, string script, float dx, float dy, params string[] more)
	{
		Prefab("Prefabs/" + name, new[] {
			name + ": " + script,
			name + "/mesh: MeshRenderer BoxCollider {localPosition=" + N(dx) + " " + N(dy) + " 0, localScale=1 1 1, center=" + N(-dx / 2) + " " + N(-dy / 2 - 1) + " 0, size=" + N(dx) + " " + N(Math.Abs(dy) + 2) + " 6}",
			name + "/leftSnap",
			name + "/rightSnap {localPosition=" + N(dx) + " " + N(dy) + " 0}" }.Concat(more).ToArray());
	}

	/// <summary>An enemy: its life bar (bar, frame) and search-radius disc as the enemy scripts find them.</summary>
	static void Foe(string name, string script, params string[] more)
	{
		int brace = script.IndexOf('{');
		Prefab("Prefabs/" + name, new[] {
			name + ": " + script.Substring(0, brace) + "Animation BoxCollider {" + Root + "center=0 2 0, size=3 4 3, " + script.Substring(brace + 1),
			name + "/LifeBar", name + "/LifeBar/bar: MeshRenderer", name + "/LifeBar/frame: MeshRenderer",
			name + "/visual-radius: MeshRenderer" }.Concat(more).ToArray());
	}

	static string[] Spawns(string name, int n)
	{
		return new[] { name + "/spawn" }.Concat(Enumerable.Range(1, n).Select(i => name + "/spawn/point" + i)).ToArray();
	}

	/// <summary>A pick-up: a trigger, and the child that bobs and trails.</summary>
	static void Pickup(string name, string script)
	{
		int brace = script.IndexOf('{');
		Prefab("Prefabs/" + name,
			name + ": " + script.Substring(0, brace) + "BoxCollider {" + Root + "size=3 3 3, isTrigger=true, ObjectRegionNumber=all_regions, " + script.Substring(brace + 1),
			name + "/item: MeshRenderer TrailRenderer");
	}

	/// <summary>A root that carries a collider keeps its own place and size (the table gives a spot to one at the origin).</summary>
	const string Root = "localPosition=0 0 0.01, localScale=1 1 1, ";

	static string N(float f) { return f.ToString(CultureInfo.InvariantCulture); }
}
