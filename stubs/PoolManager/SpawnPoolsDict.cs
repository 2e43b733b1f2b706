// Stand-in for PoolManager's SpawnPoolsDict (PathologicalGames): pools by name; a destroyed pool drops out.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                if (pools.TryGetValue(key, out SpawnPool pool) && pool != null)
                    return pool;
                pools.Remove(key);
                throw new KeyNotFoundException("A Pool with the name '" + key + "' not found.");
            }
        }

        /// <summary>Host side: a new scene GameObject of that name with a SpawnPool; it replaces a pool of the same name.</summary>
        public SpawnPool Create(string poolName)
        {
            SpawnPool pool = new GameObject(poolName).AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }

        internal void Remove(SpawnPool pool)
        {
            if (pools.TryGetValue(pool.poolName, out SpawnPool p) && ReferenceEquals(p, pool))
                pools.Remove(pool.poolName);
        }

        internal void Clear() { pools.Clear(); }
    }
}
