using UnityEngine;

/// <summary>
/// Marks slow ground (ice or rubble): the car is held back while it stays on one of its colliders.
/// A nature element, so the editor lists and saves it with the other hazards.
/// </summary>
public class SlowIce : Nature {
}
