// Stand-in for PathologicalGames' SpawnPool (PoolManager, an engine asset): spawns copies of a
// prefab under the pool and reuses the copies that were despawned.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        HashSet<Transform> spawned = new HashSet<Transform>();
        Dictionary<GameObject, Stack<Transform>> despawned = new Dictionary<GameObject, Stack<Transform>>();
        Dictionary<Transform, GameObject> prefabOf = new Dictionary<Transform, GameObject>();

        public Transform Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            if (!despawned.TryGetValue(prefab, out Stack<Transform> free))
                despawned[prefab] = free = new Stack<Transform>();
            Transform copy = free.Count > 0 ? free.Pop() : Instantiate(prefab, transform).transform;
            prefabOf[copy] = prefab;
            // The rotation argument is ignored here, whereas PoolManager's Spawn also turns the
            // copy to that rotation.
            copy.position = position;
            copy.gameObject.SetActive(true);
            spawned.Add(copy);
            return copy;
        }

        public void Despawn(Transform instance)
        {
            if (spawned.Remove(instance))
            {
                instance.gameObject.SetActive(false);
                despawned[prefabOf[instance]].Push(instance);
            }
        }

        public void DespawnAll()
        {
            foreach (Transform instance in spawned.ToArray())
                Despawn(instance);
        }
    }
}
