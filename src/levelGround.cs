/*
 * A saveable record of one placed ground piece: its name, its flip flag and its position stored as
 * three floats. The serialization constructor and GetObjectData must use the same keys.
 */
using UnityEngine;
using System.Runtime.Serialization;

/*
 * For save progress 
 */


[System.Serializable]
public class levelGround : ISerializable {
	
	private string[] str;
	public string fullName;
	public bool flipped;
	public float posX=1,posY=1,posZ=1;
	
	public levelGround(){}
	public levelGround(string fn,Vector3 p,bool f)
	{
		fullName=fn;
		posX=p.x;
		posY=p.y;
		posZ=p.z;
		flipped=f;
	}

	/// <summary>
	/// Reads back the keys that GetObjectData writes. A missing key makes SerializationInfo throw a
	/// SerializationException.
	/// </summary>
	public levelGround (SerializationInfo info, StreamingContext ctxt) {
		posX = (float)info.GetValue("positionX", typeof(float));
		posY = (float)info.GetValue("positionY", typeof(float));
		posZ = (float)info.GetValue("positionZ", typeof(float));
		flipped = info.GetBoolean("flipped");
		fullName = info.GetString("fullName");
	}

	public void GetObjectData (SerializationInfo info, StreamingContext cxtx) {
		info.AddValue("positionX",posX);
		info.AddValue("positionY",posY);
		info.AddValue("positionZ",posZ);
		info.AddValue("flipped",flipped);
		info.AddValue("fullName",fullName);
	}
}
