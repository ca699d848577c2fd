// Stand-ins for the Cartoon FX spawn system and the PathologicalGames pool manager: objects are cloned,
// and a despawned one is handed out again.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class CFX_SpawnSystem
{
	public static GameObject GetNextObject(GameObject sourceObj, bool activateObject)
	{
		var g = (GameObject)Object.Instantiate(sourceObj);
		g.SetActive(activateObject);
		return g;
	}
}

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool
	{
		List<Transform> idle = new List<Transform>();
		Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		/// <summary>The pool registers itself under its name.</summary>
		public SpawnPool(string poolName) { PoolManager.Pools[poolName] = this; }

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			Transform t = idle.FirstOrDefault(i => i && prefabOf[i] == prefab);
			if (t) { idle.Remove(t); t.gameObject.SetActive(true); t.position = pos; }
			else prefabOf[t = (Transform)Object.Instantiate(prefab, pos, rot)] = prefab;
			return t;
		}

		/// <summary>Sends OnDespawned to the instance and its children, then puts it away.</summary>
		public void Despawn(Transform instance)
		{
			foreach (GameObject g in instance.gameObject.Tree(true)) Engine.Send(g, "OnDespawned", null, false);
			instance.gameObject.SetActive(false);
			idle.Add(instance);
		}
	}
}
