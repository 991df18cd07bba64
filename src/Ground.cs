/*
 * Stores flags for one piece of ground: whether it can be detected, whether it is flipped, and
 * whether it is air-type. Parent and child GameObject links are stored and returned only for
 * air-type ground; on other ground the setters do nothing and the getters return null. Its size
 * comes from the world positions of its leftSnap and rightSnap children.
 */
using UnityEngine;

public class Ground : MainObjects
{
    public bool notDetectable, flipped, AirTypeGround;
    public GameObject linkedAirParent, linkedAirChild;

    public bool isDetectable()
    {
        return !this.notDetectable;
    }

    public bool isAirGround()
    {
        return this.AirTypeGround;
    }

    public void setLinkedAirGroundParent(GameObject obj)
    {
        if (isAirGround())
        {
            this.linkedAirParent = obj;
        }
    }

    public void setLinkedAirGroundChild(GameObject obj)
    {
        if (isAirGround())
        {
            this.linkedAirChild = obj;
        }
    }

    public GameObject getLinkedAirGroundParent()
    {
        if (isAirGround())
        {
            return this.linkedAirParent;
        }
        else
        {
            return null;
        }
    }

    public GameObject getLinkedAirGroundChild()
    {
        if (isAirGround())
        {
            return this.linkedAirChild;
        }
        else
        {
            return null;
        }
    }

    public Vector2 getDimensions()
    {
        // Each axis is an absolute difference, so the order of the snaps doesn't matter; for
        // example, snaps at (1,2) and (4,0) give (3,2).
        float X = Mathf.Abs(transform.FindChild("leftSnap").transform.position.x - transform.FindChild("rightSnap").transform.position.x);
        float Y = Mathf.Abs(transform.FindChild("leftSnap").transform.position.y - transform.FindChild("rightSnap").transform.position.y);
        return new Vector2(X, Y);
    }
}
