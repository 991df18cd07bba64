using UnityEngine;

/// <summary>
/// Tells the swipe-help objects of the HUD apart (0 the arrow, 1 the English text, 2 and 3 the
/// Arabic pieces).
/// </summary>
public class SpecialID : MonoBehaviour {
	public int id;
}
