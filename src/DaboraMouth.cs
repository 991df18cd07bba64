using UnityEngine;

/// <summary>
/// Stores a public dabora GameObject reference and has no behaviour.
/// </summary>
public class DaboraMouth : MonoBehaviour {
	public GameObject dabora;
}
