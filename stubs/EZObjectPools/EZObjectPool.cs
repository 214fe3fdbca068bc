// Stand-in for EZ Object Pools' EZObjectPool (not its code): a fixed set of inactive clones of a template, handed out placed and active.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
	public class EZObjectPool : MonoBehaviour
	{
		public GameObject Template;
		public bool AutoResize;
		public int PoolSize;
		public List<GameObject> ObjectList = new List<GameObject>();

		// A clone is available while it is inactive: deactivating it gives it back to the pool.
		public List<GameObject> AvailableObjects
		{
			get { return ObjectList.FindAll(o => o && !o.activeSelf); }
		}

		public static EZObjectPool CreateObjectPool(GameObject template, string name, int size, bool autoResize, bool instantiateImmediate, bool shared)
		{
			EZObjectPool pool = new GameObject(name).AddComponent<EZObjectPool>();
			pool.Template = template;
			pool.PoolSize = size;
			pool.AutoResize = autoResize;
			if (instantiateImmediate) pool.InstantiatePool();
			return pool;
		}

		public void InstantiatePool()
		{
			for (int i = 0; i < PoolSize; i++) NewObject().SetActive(false);
		}

		GameObject NewObject()
		{
			GameObject g = Instantiate(Template);
			g.transform.SetParent(transform);
			ObjectList.Add(g);
			return g;
		}

		// The game's copy of the pool takes a trailing flag; nothing in the game's code shows it changing how an object is handed out.
		public bool TryGetNextObject(Vector3 pos, Quaternion rot, out GameObject obj, bool flag)
		{
			obj = ObjectList.Find(o => o && !o.activeSelf);
			if (obj == null) {
				if (!AutoResize) return false;
				obj = NewObject();
			}
			obj.transform.position = pos;
			obj.transform.rotation = rot;
			obj.SetActive(true);
			return true;
		}

		public int ActiveObjectCount()
		{
			return ObjectList.Count - AvailableObjects.Count;
		}
	}
}
