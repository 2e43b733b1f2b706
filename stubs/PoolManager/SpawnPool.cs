// Stand-in for PoolManager's SpawnPool (PathologicalGames): reuses despawned instances of its prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        internal string poolName;
        private readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        private readonly Dictionary<Transform, string> instances = new Dictionary<Transform, string>();
        private readonly List<Transform> despawned = new List<Transform>();

        /// <summary>Host side: makes the object a prefab this pool spawns by its name.</summary>
        public void AddPrefab(Transform prefab)
        {
            EngineHost.MakePrefab(prefab.gameObject);
            prefabs[prefab.name] = prefab;
        }

        /// <summary>A despawned instance of that prefab again, else a new one: named like the prefab, under the pool, active, sent OnSpawned.</summary>
        public Transform Spawn(string prefabName)
        {
            if (!prefabs.TryGetValue(prefabName, out Transform prefab))
                throw new KeyNotFoundException("SpawnPool " + poolName + ": no prefab '" + prefabName + "'");
            despawned.RemoveAll(t => t == null);
            Transform inst = despawned.Find(t => instances.TryGetValue(t, out string n) && n == prefabName);
            if (inst != null)
                despawned.Remove(inst);
            else
            {
                inst = ((GameObject)Instantiate(prefab.gameObject)).transform;
                instances[inst] = prefabName;
            }
            inst.name = prefab.name;
            inst.parent = transform;
            inst.gameObject.SetActive(true);
            Messages.Send(inst.gameObject, "OnSpawned", null, false, false);
            return inst;
        }

        /// <summary>Deactivates the instance and keeps it for reuse.</summary>
        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
            if (!despawned.Contains(instance))
                despawned.Add(instance);
        }

        internal override void OnEngineDestroy() { PoolManager.Pools.Remove(this); }
    }
}
