using UnityEngine;

/// <summary>
/// One weapon slot of the upgrade screen: its level (0 to 10), shown by lighting that many of the
/// bar's segments, and the AptaFunds its next level costs.
/// </summary>
public class upgradeLevel : MonoBehaviour {
	public GameObject[] bars;
	int upgrade;

	/// <summary>
	/// The cost of going from level to level + 1: 10000 a level reached.
	/// </summary>
	public static uint price (int level)
	{
		return (uint)(level + 1) * 10000;
	}

	public void setUpgrade (int value)
	{
		upgrade = value;
		refreshBar ();
	}

	public int getUpgrade ()
	{
		return upgrade;
	}

	public bool isFull ()
	{
		return upgrade >= 10;
	}

	public uint getAptaFundsRequirments ()
	{
		return price (upgrade);
	}

	public void incrementUpgrade (int num)
	{
		upgrade += num;
		refreshBar ();
	}

	void refreshBar ()
	{
		for (int i = 0; i < bars.Length; i++)
			bars [i].SetActive (i < upgrade);
	}
}
