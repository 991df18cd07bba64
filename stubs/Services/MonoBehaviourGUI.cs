// Stands in for prime31's MonoBehaviourGUI, the base class of its demo scripts; adds nothing here.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
