using UnityEngine;

/// <summary>
/// The player's progress, kept in userProgress.wix under persistentDataPath: AptaFunds, the current
/// car, and per region (5) and level (16, both from 0) the medals and the best time (9999 = none),
/// and per car the upgrade level (0 to 10) of each weapon slot. A missing file reads as a new game;
/// every write reads the file first, so instances held by different screens do not undo each other.
/// </summary>
public class UserProgress
{
	/// <summary>
	/// Slot order of the upgrade screen, which casts its slot index to this.
	/// </summary>
	public enum weaponType
	{
		tesal,
		rLauncher,
		machineGun,
		shield,
		repair,
		boost
	};

	const int regions = 5;
	const int levels = 16;
	const int weapons = 6;

	dataStream ds;
	uint aptaFunds;
	int currentCar;
	int[,] medals = new int[regions, levels];
	float[,] bestTimes = new float[regions, levels];
	int[,] upgrades = new int[regions, weapons];

	public UserProgress ()
	{
		ds = new dataStream ();
		ds.setFileName ("userProgress.wix", true);
		load ();
	}

	/// <summary>
	/// Writes a new game's file over any existing one.
	/// </summary>
	public void Create ()
	{
		clear ();
		save ();
	}

	void clear ()
	{
		aptaFunds = 0;
		currentCar = 0;
		for (int r = 0; r < regions; r++) {
			for (int l = 0; l < levels; l++) {
				medals [r, l] = 0;
				bestTimes [r, l] = 9999;
			}
			for (int w = 0; w < weapons; w++)
				upgrades [r, w] = 0;
		}
	}

	void load ()
	{
		if (!ds.checkIfFileExists ()) {
			clear ();
			return;
		}
		ds.openToRead ();
		aptaFunds = ds.readUInt ();
		currentCar = ds.readInt ();
		for (int r = 0; r < regions; r++) {
			for (int l = 0; l < levels; l++) {
				medals [r, l] = ds.readInt ();
				bestTimes [r, l] = ds.readFloat ();
			}
			for (int w = 0; w < weapons; w++)
				upgrades [r, w] = ds.readInt ();
		}
		ds.closeAfterRead ();
	}

	void save ()
	{
		ds.createFile ();
		ds.writeToFile (aptaFunds);
		ds.writeToFile (currentCar);
		for (int r = 0; r < regions; r++) {
			for (int l = 0; l < levels; l++) {
				ds.writeToFile (medals [r, l]);
				ds.writeToFile (bestTimes [r, l]);
			}
			for (int w = 0; w < weapons; w++)
				ds.writeToFile (upgrades [r, w]);
		}
		ds.closeAfterEdit ();
	}

	public uint getAptaFundsFromFile ()
	{
		load ();
		return aptaFunds;
	}

	public void incrementAptaFundsToFile (uint num)
	{
		load ();
		aptaFunds += num;
		save ();
	}

	/// <summary>
	/// Stops at zero when num is more than the funds.
	/// </summary>
	public void decreaseAptaFundsFromFile (uint num)
	{
		load ();
		aptaFunds = num > aptaFunds ? 0 : aptaFunds - num;
		save ();
	}

	public int getTotalMedalion ()
	{
		load ();
		int total = 0;
		for (int r = 0; r < regions; r++)
			total += getRegionMedalions (r);
		return total;
	}

	public int getRegionMedalions (int rgn)
	{
		int total = 0;
		for (int l = 0; l < levels; l++)
			total += medals [rgn, l];
		return total;
	}

	public int getMedalion (int rgn, int lvl)
	{
		return medals [rgn, lvl];
	}

	/// <summary>
	/// Kept only when more than the level's stored medals.
	/// </summary>
	public void setMedalion (int rgn, int lvl, int medals)
	{
		load ();
		if (medals > this.medals [rgn, lvl]) {
			this.medals [rgn, lvl] = medals;
			save ();
		}
	}

	public float getBestTime (int rgn, int lvl)
	{
		return bestTimes [rgn, lvl];
	}

	/// <summary>
	/// Kept only when lower than the level's stored best time.
	/// </summary>
	public void setBestTime (int rgn, int lvl, float seconds)
	{
		load ();
		if (seconds < bestTimes [rgn, lvl]) {
			bestTimes [rgn, lvl] = seconds;
			save ();
		}
	}

	/// <summary>
	/// How many of the car's slots can go up a level with the funds held now.
	/// </summary>
	public int AvailableUpgrades (int rgn)
	{
		load ();
		int n = 0;
		for (int w = 0; w < weapons; w++) {
			if (upgrades [rgn, w] < 10 && upgradeLevel.price (upgrades [rgn, w]) <= aptaFunds)
				n++;
		}
		return n;
	}

	public void loadCarUpgradesFromFile ()
	{
		load ();
	}

	/// <summary>
	/// Writes the upgrade levels held here; the rest is taken from the file.
	/// </summary>
	public void saveCarUpgradesToFile ()
	{
		int[,] held = upgrades;
		upgrades = new int[regions, weapons];
		load ();
		upgrades = held;
		save ();
	}

	public int getCarUpgrdeValue (int rgn, weaponType weapon)
	{
		return upgrades [rgn, (int)weapon];
	}

	public void setCarUpgrade (int rgn, weaponType weapon, int value)
	{
		upgrades [rgn, (int)weapon] = value;
	}

	public bool isCarFullyUpgraded (int rgn)
	{
		for (int w = 0; w < weapons; w++) {
			if (upgrades [rgn, w] < 10)
				return false;
		}
		return true;
	}

	public void setCurrentCarRegion (int rgn)
	{
		load ();
		currentCar = rgn;
		save ();
	}

	public int getCurrentCarRegion ()
	{
		return currentCar;
	}

	/// <summary>
	/// Back to a new game's progress.
	/// </summary>
	public bool resetUserProgress ()
	{
		Create ();
		return ds.checkIfFileExists ();
	}
}
