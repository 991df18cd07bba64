using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of inactive copies of its prefabs, kept under this object. Copies are named after their
/// prefab: a prefab's name asks for a copy, and a returned object's name finds its pool.
/// </summary>
public class ObjectPool : MonoBehaviour {

	public static ObjectPool instance;

	public GameObject[] prefabs;
	// Copies made of prefabs[i].
	public int[] amountToBuffer = new int[0];

	List<GameObject>[] pooledObjects;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Run at each start of the level: drops the copies held and makes fresh ones, so that an
	/// object destroyed while pooled (the stat screen on a restart) is never handed out. Copies in
	/// use join the new pools when they come back.
	/// </summary>
	public void _Start() {
		if(pooledObjects != null) {
			foreach(List<GameObject> pool in pooledObjects)
				foreach(GameObject obj in pool)
					Destroy(obj);
		}
		pooledObjects = new List<GameObject>[prefabs.Length];
		for(int i = 0; i < prefabs.Length; i++) {
			pooledObjects[i] = new List<GameObject>();
			for(int n = 0; n < amountToBuffer[i]; n++) {
				GameObject obj = (GameObject)Instantiate(prefabs[i]);
				obj.name = prefabs[i].name;
				PoolObject(obj);
			}
		}
	}

	/// <summary>
	/// Hands out a pooled copy of the prefab named objectType, active and unparented. With the pool
	/// empty it makes a new copy unless onlyPooled; otherwise, or for an unknown name, null.
	/// </summary>
	public GameObject GetObjectForType(string objectType, bool onlyPooled) {
		for(int i = 0; i < prefabs.Length; i++) {
			if(prefabs[i].name != objectType)
				continue;
			List<GameObject> pool = pooledObjects[i];
			if(pool.Count > 0) {
				GameObject obj = pool[pool.Count - 1];
				pool.RemoveAt(pool.Count - 1);
				obj.transform.parent = null;
				obj.SetActive(true);
				return obj;
			}
			if(!onlyPooled) {
				GameObject obj = (GameObject)Instantiate(prefabs[i]);
				obj.name = objectType;
				return obj;
			}
			return null;
		}
		return null;
	}

	/// <summary>
	/// Takes an object back: inactive, under the pool, and ready to hand out again when its name is
	/// one of the prefabs'.
	/// </summary>
	public void PoolObject(GameObject obj) {
		obj.SetActive(false);
		obj.transform.parent = transform;
		for(int i = 0; i < prefabs.Length; i++) {
			if(prefabs[i].name == obj.name) {
				pooledObjects[i].Add(obj);
				return;
			}
		}
	}
}
