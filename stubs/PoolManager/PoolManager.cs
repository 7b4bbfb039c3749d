// Stand-in for PathologicalGames' PoolManager (small working replacement): named pools of prefabs;
// Spawn gives a deactivated instance back or instantiates the prefab, Despawn/DespawnAll deactivate.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        static PoolManager()
        {
            FrameLoop.Resetting += () => Pools.Clear();
        }
    }

    public class SpawnPoolsDict : Dictionary<string, SpawnPool> { }

    /// <summary>
    /// A pool on a scene object: registered under poolName when it wakes, holding the prefabs in
    /// `prefabs` (looked up by name); spawned instances become children of the pool.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public List<Transform> prefabs = new List<Transform>();

        private readonly List<Transform> spawned = new List<Transform>();
        private readonly List<Transform> despawned = new List<Transform>();

        private void Awake()
        {
            if (poolName == "") poolName = gameObject.name;
            PoolManager.Pools[poolName] = this;
        }

        private void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out var pool) && pool == this) PoolManager.Pools.Remove(poolName);
        }

        public Transform Spawn(string prefabName)
        {
            var instance = despawned.Find(t => t != null && t.name == prefabName);
            if (instance != null)
            {
                despawned.Remove(instance);
            }
            else
            {
                var prefab = prefabs.Find(p => p.name == prefabName);
                instance = Instantiate(prefab, transform);
                instance.name = prefabName;
            }
            spawned.Add(instance);
            instance.gameObject.SetActive(true);
            return instance;
        }

        public Transform Spawn(string prefabName, Transform parent)
        {
            var instance = Spawn(prefabName);
            instance.SetParent(parent);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance)) return;
            instance.gameObject.SetActive(false);
            instance.SetParent(transform);
            despawned.Add(instance);
        }

        public void DespawnAll()
        {
            foreach (var instance in spawned.ToArray()) Despawn(instance);
        }
    }
}
