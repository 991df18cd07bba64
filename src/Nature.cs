using UnityEngine;

/// <summary>
/// Base of the nature hazards a level places (wind, storms, snowballs, stalactites, slow ground),
/// catalogued for the editor like the other level objects.
/// </summary>
public class Nature : MainObjects {
	// Health the car loses on a hit; a field because the editor parses into it with out.
	public int damage;
}
