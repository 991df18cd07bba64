using UnityEngine;

/// <summary>
/// The store product id of a flag button of the customize screen.
/// </summary>
public class flagProduct : MonoBehaviour {
	public string ProductID;
}
