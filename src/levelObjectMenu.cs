/*
 * Pairs a command string with a PieMenu instance.
 */
using UnityEngine;

public class levelObjectMenu{

	public string command;
	public PieMenu menu;

	public levelObjectMenu(string cmd,PieMenu m)
	{
		command=cmd;
		menu=m;
	}
}
