/*
 * Builds a fixed table of five regions with sixteen levels each and writes it to GameLevels.wix
 * every time the component starts. LoadLevelsList reads the same layout back, but from the copy
 * bundled in the application's assets, not the file just written. Both directions go through
 * dataStream, and the binary layout is positional: a region count, then for each region its name
 * and level count, then for each level a name, two ints and a level file name. The writer and the
 * reader must keep these fields in the same order and types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameLevels : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		// Runs SaveLevels on every start, so the file is rebuilt from the hard-coded table below
		// each time; createFile's FileMode.Create replaces any earlier copy.
		SaveLevels ();
	}
	
	/// <summary>
	/// Assembles the whole region list in memory first, then serializes it in one pass; nothing is
	/// read back here.
	/// </summary>
	void SaveLevels ()
	{
		List<Region> Regions = new List<Region> ();
		// Only used to hold each region's level list during the write loop.
		List<subRegion> levels = new List<subRegion> ();
		Region jungle = new Region ();
		Region desert = new Region ();
		Region Ice = new Region ();
		Region sky = new Region ();
		Region boss = new Region ();
		jungle.setName ("Jungle");
		// Every level gets the same two zeros and true; only the name and the level file name
		// change, counting 01 to 16 within the region. The zeros become the two medallion ints
		// written for each level.
		jungle.addSubMenu (new subRegion ("Jungle 01", 0, 0, true, "rg01-l01.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 02", 0, 0, true, "rg01-l02.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 03", 0, 0, true, "rg01-l03.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 04", 0, 0, true, "rg01-l04.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 05", 0, 0, true, "rg01-l05.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 06", 0, 0, true, "rg01-l06.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 07", 0, 0, true, "rg01-l07.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 08", 0, 0, true, "rg01-l08.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 09", 0, 0, true, "rg01-l09.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 10", 0, 0, true, "rg01-l10.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 11", 0, 0, true, "rg01-l11.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 12", 0, 0, true, "rg01-l12.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 13", 0, 0, true, "rg01-l13.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 14", 0, 0, true, "rg01-l14.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 15", 0, 0, true, "rg01-l15.wix"));
		jungle.addSubMenu (new subRegion ("Jungle 16", 0, 0, true, "rg01-l16.wix"));

		desert.setName ("Desert");
		desert.addSubMenu (new subRegion ("Desert 01", 0, 0, true, "rg02-l01.wix"));
		desert.addSubMenu (new subRegion ("Desert 02", 0, 0, true, "rg02-l02.wix"));
		desert.addSubMenu (new subRegion ("Desert 03", 0, 0, true, "rg02-l03.wix"));
		desert.addSubMenu (new subRegion ("Desert 04", 0, 0, true, "rg02-l04.wix"));
		desert.addSubMenu (new subRegion ("Desert 05", 0, 0, true, "rg02-l05.wix"));
		desert.addSubMenu (new subRegion ("Desert 06", 0, 0, true, "rg02-l06.wix"));
		desert.addSubMenu (new subRegion ("Desert 07", 0, 0, true, "rg02-l07.wix"));
		desert.addSubMenu (new subRegion ("Desert 08", 0, 0, true, "rg02-l08.wix"));
		desert.addSubMenu (new subRegion ("Desert 09", 0, 0, true, "rg02-l09.wix"));
		desert.addSubMenu (new subRegion ("Desert 10", 0, 0, true, "rg02-l10.wix"));
		desert.addSubMenu (new subRegion ("Desert 11", 0, 0, true, "rg02-l11.wix"));
		desert.addSubMenu (new subRegion ("Desert 12", 0, 0, true, "rg02-l12.wix"));
		desert.addSubMenu (new subRegion ("Desert 13", 0, 0, true, "rg02-l13.wix"));
		desert.addSubMenu (new subRegion ("Desert 14", 0, 0, true, "rg02-l14.wix"));
		desert.addSubMenu (new subRegion ("Desert 15", 0, 0, true, "rg02-l15.wix"));
		desert.addSubMenu (new subRegion ("Desert 16", 0, 0, true, "rg02-l16.wix"));

		Ice.setName ("Ice");
		Ice.addSubMenu (new subRegion ("Ice 01", 0, 0, true, "rg03-l01.wix"));
		Ice.addSubMenu (new subRegion ("Ice 02", 0, 0, true, "rg03-l02.wix"));
		Ice.addSubMenu (new subRegion ("Ice 03", 0, 0, true, "rg03-l03.wix"));
		Ice.addSubMenu (new subRegion ("Ice 04", 0, 0, true, "rg03-l04.wix"));
		Ice.addSubMenu (new subRegion ("Ice 05", 0, 0, true, "rg03-l05.wix"));
		Ice.addSubMenu (new subRegion ("Ice 06", 0, 0, true, "rg03-l06.wix"));
		Ice.addSubMenu (new subRegion ("Ice 07", 0, 0, true, "rg03-l07.wix"));
		Ice.addSubMenu (new subRegion ("Ice 08", 0, 0, true, "rg03-l08.wix"));
		Ice.addSubMenu (new subRegion ("Ice 09", 0, 0, true, "rg03-l09.wix"));
		Ice.addSubMenu (new subRegion ("Ice 10", 0, 0, true, "rg03-l10.wix"));
		Ice.addSubMenu (new subRegion ("Ice 11", 0, 0, true, "rg03-l11.wix"));
		Ice.addSubMenu (new subRegion ("Ice 12", 0, 0, true, "rg03-l12.wix"));
		Ice.addSubMenu (new subRegion ("Ice 13", 0, 0, true, "rg03-l13.wix"));
		Ice.addSubMenu (new subRegion ("Ice 14", 0, 0, true, "rg03-l14.wix"));
		Ice.addSubMenu (new subRegion ("Ice 15", 0, 0, true, "rg03-l15.wix"));
		Ice.addSubMenu (new subRegion ("Ice 16", 0, 0, true, "rg03-l16.wix"));

		sky.setName ("Sky");
		sky.addSubMenu (new subRegion ("Sky 01", 0, 0, true, "rg04-l01.wix"));
		sky.addSubMenu (new subRegion ("Sky 02", 0, 0, true, "rg04-l02.wix"));
		sky.addSubMenu (new subRegion ("Sky 03", 0, 0, true, "rg04-l03.wix"));
		sky.addSubMenu (new subRegion ("Sky 04", 0, 0, true, "rg04-l04.wix"));
		sky.addSubMenu (new subRegion ("Sky 05", 0, 0, true, "rg04-l05.wix"));
		sky.addSubMenu (new subRegion ("Sky 06", 0, 0, true, "rg04-l06.wix"));
		sky.addSubMenu (new subRegion ("Sky 07", 0, 0, true, "rg04-l07.wix"));
		sky.addSubMenu (new subRegion ("Sky 08", 0, 0, true, "rg04-l08.wix"));
		sky.addSubMenu (new subRegion ("Sky 09", 0, 0, true, "rg04-l09.wix"));
		sky.addSubMenu (new subRegion ("Sky 10", 0, 0, true, "rg04-l10.wix"));
		sky.addSubMenu (new subRegion ("Sky 11", 0, 0, true, "rg04-l11.wix"));
		sky.addSubMenu (new subRegion ("Sky 12", 0, 0, true, "rg04-l12.wix"));
		sky.addSubMenu (new subRegion ("Sky 13", 0, 0, true, "rg04-l13.wix"));
		sky.addSubMenu (new subRegion ("Sky 14", 0, 0, true, "rg04-l14.wix"));
		sky.addSubMenu (new subRegion ("Sky 15", 0, 0, true, "rg04-l15.wix"));
		sky.addSubMenu (new subRegion ("Sky 16", 0, 0, true, "rg04-l16.wix"));

		boss.setName ("boss");
		boss.addSubMenu (new subRegion ("Boss 01", 0, 0, true, "rg05-l01.wix"));
		boss.addSubMenu (new subRegion ("Boss 02", 0, 0, true, "rg05-l02.wix"));
		boss.addSubMenu (new subRegion ("Boss 03", 0, 0, true, "rg05-l03.wix"));
		boss.addSubMenu (new subRegion ("Boss 04", 0, 0, true, "rg05-l04.wix"));
		boss.addSubMenu (new subRegion ("Boss 05", 0, 0, true, "rg05-l05.wix"));
		boss.addSubMenu (new subRegion ("Boss 06", 0, 0, true, "rg05-l06.wix"));
		boss.addSubMenu (new subRegion ("Boss 07", 0, 0, true, "rg05-l07.wix"));
		boss.addSubMenu (new subRegion ("Boss 08", 0, 0, true, "rg05-l08.wix"));
		boss.addSubMenu (new subRegion ("Boss 09", 0, 0, true, "rg05-l09.wix"));
		boss.addSubMenu (new subRegion ("Boss 10", 0, 0, true, "rg05-l10.wix"));
		boss.addSubMenu (new subRegion ("Boss 11", 0, 0, true, "rg05-l11.wix"));
		boss.addSubMenu (new subRegion ("Boss 12", 0, 0, true, "rg05-l12.wix"));
		boss.addSubMenu (new subRegion ("Boss 13", 0, 0, true, "rg05-l13.wix"));
		boss.addSubMenu (new subRegion ("Boss 14", 0, 0, true, "rg05-l14.wix"));
		boss.addSubMenu (new subRegion ("Boss 15", 0, 0, true, "rg05-l15.wix"));
		boss.addSubMenu (new subRegion ("Boss 16", 0, 0, true, "rg05-l16.wix"));

		// Insertion order is file order, so LoadLevelsList returns the regions in this same
		// sequence, Jungle first and boss last.
		Regions.Add (jungle);
		Regions.Add (desert);
		Regions.Add (Ice);
		Regions.Add (sky);
		Regions.Add (boss);

		dataStream data = new dataStream ();
		// The one-argument overload prefixes Application.persistentDataPath, so this file lands in
		// the writable data folder rather than the bundled assets that LoadLevelsList reads.
		data.setFileName ("GameLevels.wix");
		data.createFile ();
		// The region count comes first so a reader knows how many region blocks follow; here it is
		// 5.
		data.writeToFile (Regions.Count);
		for (int i = 0; i < Regions.Count; i++) {
			data.writeToFile (Regions [i].getName ());
			// The level count precedes the level records: 16 per region, so the file holds 5 × 16
			// = 80 level records.
			data.writeToFile (Regions [i].getSubMenuNumber ());
			// The inner loop indexes this list up to getSubMenuNumber, so that count must not
			// exceed the list's length.
			levels = Regions [i].getSubRegionArrayList ();
			for (int j = 0; j < Regions [i].getSubMenuNumber (); j++) {
				data.writeToFile (levels [j].getName ());
				// The two medallion ints are written in this order, and LoadLevelsList passes them
				// back as the subRegion constructor's second and third arguments in the same
				// order.
				data.writeToFile (levels [j].getNumberOfMedalion ());
				data.writeToFile (levels [j].getNumberOfMedalionToUnlockLevel ());
				data.writeToFile (levels [j].getLevelFileName ());
			}
		}
		// Closes the writer, the reader and the file stream; FileStream buffers writes and closing
		// flushes them, so this call must follow the last write.
		data.closeAfterEdit ();
	}
	
	/// <summary>
	/// Rebuilds the region list from the GameLevels.wix packed in the application's assets, reading
	/// fields in exactly the order SaveLevels writes them.
	/// </summary>
	public List<Region> LoadLevelsList ()
	{
		List<Region> Regions = new List<Region> ();
		dataStream data = new dataStream ();

		// Reads through the archive path built in openToReadFromAPK, not from the persistent data
		// folder that SaveLevels writes to.
		data.openToReadFromAPK ("GameLevels.wix");
		// An empty or short file makes BinaryReader throw EndOfStreamException here or inside the
		// loops.
		int RegionSize = data.readInt ();
		for (int i = 0; i < RegionSize; i++) {
			Region r = new Region ();
			r.setName (data.readString ());
			int levelCount = data.readInt ();
			for (int j = 0; j < levelCount; j++) {
				// C# evaluates arguments left to right, so the reads happen in the order name,
				// first int, second int, file name, which matches the write order. The fourth
				// argument is always true on load because that flag is not stored in the file.
				r.addSubMenu (new subRegion (data.readString (), data.readInt (), data.readInt (), true, data.readString ()));
			}
			Regions.Add (r);
		}
		// Releases the memory stream and the reader that openToReadFromAPK created.
		data.closeAfterReadFromAPK ();

		return Regions;
	}
	
	
}
