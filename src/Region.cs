/*
 * Stores a region's name, texture and growable list of subRegion entries. addSubMenu appends to
 * that list and getSubMenuNumber returns its count.
 */
using System.Collections.Generic;
using UnityEngine;

public class Region {
	
	protected string name;
	protected Texture2D texture;
	public List<subRegion> subRegions= new List<subRegion>();

	public Region(){
	}
	public string getName()
	{
		return name;
	}
	public Texture2D getTexture()
	{
		return texture;
	}
	/// <summary>
	/// Returns the list instance itself, so changes a caller makes show up in this region.
	/// </summary>
	public List<subRegion> getSubRegionArrayList()
	{
		return subRegions;
	}
	public void addSubMenu(subRegion x)
	{
		subRegions.Add(x);
	}
	public void setName(string newName)
	{
		name=newName;
	}
	public int getSubMenuNumber()
	{
		return subRegions.Count;
	}

}

/// <summary>
/// The game's regions in the order of regionNumber.
/// </summary>
public enum region {jungle, desert, ice, sky}
