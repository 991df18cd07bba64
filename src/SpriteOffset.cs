using UnityEngine;

/// <summary>
/// A bar drawn from a texture holding a full and an empty half: the texture offset slides the
/// shown window from full (offset 0) to empty (emptyOffset).
/// </summary>
public class SpriteOffset : MonoBehaviour {
	public float emptyOffset = 0.5f;

	/// <summary>
	/// Shows the fraction t (0..1) of the bar filled.
	/// </summary>
	public void setSlice(float t) {
		Vector2 offset = renderer.material.mainTextureOffset;
		offset.x = emptyOffset * (1 - t);
		renderer.material.mainTextureOffset = offset;
	}
}
