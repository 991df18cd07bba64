// Stands in for prime31's Prime31.Utils: logObject logs an object.
using UnityEngine;

namespace Prime31
{
	public class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj);
		}
	}
}
