using UnityEngine;

/// <summary>
/// The overlay shown while connecting to the store or purchasing, with its message: the English
/// text as given, or the Arabic message of the given index.
/// </summary>
public class unityLoadingLoop : MonoBehaviour {
	public enum stat {
		connecting,
		purchasing,
		done
	};

	public TextMesh message;
	public string[] arabicMessages;
	stat status = stat.done;

	public void _Start (bool arabic, int msgIdx, string msg, stat newStatus)
	{
		status = newStatus;
		if (arabic) {
			UnityArabicSupport.ArabicFixer.UseDefaultNumbers ();
			message.text = UnityArabicSupport.ArabicFixer.Fix (arabicMessages [msgIdx]);
		} else {
			message.text = msg;
		}
	}

	public stat getStats ()
	{
		return status;
	}
}
