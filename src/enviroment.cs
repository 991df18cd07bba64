/*
 * Decoration subclass adding only a public PositionZValue float.
 */
using UnityEngine;
public class enviroment : Decoration
{
	public float PositionZValue;
}
