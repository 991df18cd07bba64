using UnityEngine;

/// <summary>
/// Stores a public dabora GameObject reference and has no behaviour.
/// </summary>
public class DaboraNeck : MonoBehaviour {
	public GameObject dabora;
}
