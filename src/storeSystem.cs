using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The flag liveries bought and the one the cars wear (-1 none), kept in storeSystem.wix under
/// persistentDataPath. The flag set is the one every car shows: the upgrade and customize screens
/// show it on whichever car they show, and GameLoop puts it on the level's car.
/// </summary>
public class storeSystem
{
	dataStream ds;
	int carFlag;
	List<int> bought = new List<int> ();

	public storeSystem ()
	{
		ds = new dataStream ();
		ds.setFileName ("storeSystem.wix", true);
		LoadFile ();
	}

	/// <summary>
	/// Rereads the file; a missing file is no flag bought and none set.
	/// </summary>
	public void LoadFile ()
	{
		carFlag = -1;
		bought.Clear ();
		if (!ds.checkIfFileExists ())
			return;
		ds.openToRead ();
		carFlag = ds.readInt ();
		int count = ds.readInt ();
		for (int i = 0; i < count; i++)
			bought.Add (ds.readInt ());
		ds.closeAfterRead ();
	}

	void saveFile ()
	{
		ds.createFile ();
		ds.writeToFile (carFlag);
		ds.writeToFile (bought.Count);
		for (int i = 0; i < bought.Count; i++)
			ds.writeToFile (bought [i]);
		ds.closeAfterEdit ();
	}

	public int getCurrentCarFlag ()
	{
		return carFlag;
	}

	public bool isFlagBought (int flag)
	{
		return bought.Contains (flag);
	}

	/// <summary>
	/// Marks the flag bought (true) or not (false) and saves.
	/// </summary>
	public void buyFlag (int flag, bool isBought)
	{
		bought.Remove (flag);
		if (isBought)
			bought.Add (flag);
		saveFile ();
	}

	/// <summary>
	/// Gives the cars this flag (-1 for none) and saves.
	/// </summary>
	public void setCar (int flag)
	{
		carFlag = flag;
		saveFile ();
	}
}
