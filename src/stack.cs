using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu's back stack of open screens, the newest on top.
/// </summary>
public class stack
{
	List<GameObject> screens = new List<GameObject> ();

	public void push (GameObject screen)
	{
		screens.Add (screen);
	}

	public void pop ()
	{
		if (screens.Count > 0)
			screens.RemoveAt (screens.Count - 1);
	}

	/// <summary>
	/// Null when the stack is empty.
	/// </summary>
	public GameObject getTopElement ()
	{
		return screens.Count > 0 ? screens [screens.Count - 1] : null;
	}

	/// <summary>
	/// The screen under the top one; null when there is none.
	/// </summary>
	public GameObject getSecondTopElement ()
	{
		return screens.Count > 1 ? screens [screens.Count - 2] : null;
	}
}
