using UnityEngine;

/// <summary>
/// A car model of the upgrade and customize screens: the chassis parts and the lab that take the
/// flag livery's materials.
/// </summary>
public class previewCar : MonoBehaviour {
	public GameObject[] Chassis;
	public GameObject Lab;
}
