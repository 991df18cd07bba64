using UnityEngine;

/// <summary>
/// A level thumbnail of the level grid, tapped through the TouchButton on the same object. Tapping
/// an unlocked one, while the grid is not being dragged, stores the level for GameLoop in
/// PlayerPrefs ("level" its file, "lvl", "lvlname", "rgn") and loads the game scene (build index 2).
/// </summary>
public class selectLevelTmp : MonoBehaviour {
	public TextMesh textName;
	public GameObject[] medals;
	public GameObject lockKey;
	public bool isDragging;
	int region;
	int level;
	string fileName;
	string levelName;
	int medalions;
	bool locked;

	public void setRegion (int rgn)
	{
		region = rgn;
	}

	public void setLevel (int lvl)
	{
		level = lvl;
	}

	public void levelFileName (string name)
	{
		fileName = name;
	}

	public void _Start ()
	{
		isDragging = false;
	}

	public int getMedalions ()
	{
		return medalions;
	}

	/// <summary>
	/// Shows one medal icon per medal won.
	/// </summary>
	public void setMedalions (int num)
	{
		medalions = num;
		for (int i = 0; i < medals.Length; i++)
			medals [i].SetActive (i < num);
	}

	public void makeLocked ()
	{
		locked = true;
		lockKey.SetActive (true);
	}

	public void unlock ()
	{
		locked = false;
		lockKey.SetActive (false);
	}

	public void setName (string name)
	{
		levelName = name;
		textName.text = name;
	}

	void Update ()
	{
		// The release is read first so a drag ending on the thumb is used up, not kept for later.
		if (GetComponent<TouchButton> ().isReleased () && !isDragging && !locked) {
			PlayerPrefs.SetString ("level", fileName);
			PlayerPrefs.SetInt ("lvl", level);
			PlayerPrefs.SetString ("lvlname", levelName);
			PlayerPrefs.SetInt ("rgn", region);
			PlayerPrefs.Save ();
			Application.LoadLevel (2);
		}
	}
}
