/*
 * Stores one sub-region's medalion count, the medalions needed to unlock its level, its level file
 * name and its locked flag, on top of Region.
 */
using UnityEngine;

public class subRegion : Region {
    protected int numberOfMedalion;
    protected int medalionToUnlockLevel;
    protected string levelFileName;
    protected bool locked = true;

    /// <summary>
    /// new subRegion() binds to this parameterless constructor, not the all-default one, so name
    /// and level file name stay unset and locked stays true.
    /// </summary>
    public subRegion() { }

    /// <summary>
    /// Each setter only assigns its field, so the call order here has no effect on the result.
    /// </summary>
    public subRegion(string name = "empty", int medalion = 0, int medalUnlock = 0, bool newLock = true, string lvlname = "")
    { 
        setName(name);
        setNumberOfMedalion(medalion);
        setLock(newLock);
        setLevelFileName(lvlname);
        setNumberOfMedalionToUnlockLevel(medalUnlock);
    }

    //get functions
    public int getNumberOfMedalion()
    {
        return (numberOfMedalion);
    }

    public bool isLocked()
    {
        return (locked);
    }

    public string getLevelFileName()
    {
        return (levelFileName);
    }

    public int getNumberOfMedalionToUnlockLevel()
    {
        return (medalionToUnlockLevel);
    }

    //set functions
    public void setTexture(Texture2D newTexture)
    {
        texture = newTexture;
    }

    public void setNumberOfMedalion(int newst)
    {
        numberOfMedalion = newst;
    }

    public void setNumberOfMedalionToUnlockLevel(int medal)
    {
        medalionToUnlockLevel = medal;
    }

    public void setLock(bool newLock)
    {
        locked = newLock;
    }

    public void setLevelFileName(string str)
    {
        levelFileName = str;
    }
}
