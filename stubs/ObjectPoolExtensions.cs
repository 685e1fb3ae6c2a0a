// Stand-in for the object pool asset: Spawn reuses a recycled instance of the prefab or makes one;
// Recycle puts a spawned object away inactive and destroys any other object.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
    private static readonly Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();
    private static readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        List<GameObject> lst;
        if (pooled.TryGetValue(prefab, out lst))
        {
            lst.RemoveAll(o => o == null);
            if (lst.Count > 0)
            {
                GameObject obj = lst[lst.Count - 1];
                lst.RemoveAt(lst.Count - 1);
                obj.transform.position = position;
                obj.SetActive(true);
                return obj;
            }
        }
        GameObject clone = Object.Instantiate(prefab, position, Quaternion.identity);
        spawned[clone] = prefab;
        return clone;
    }

    public static void Recycle(this GameObject obj)
    {
        GameObject prefab;
        if (!spawned.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }
        obj.SetActive(false);
        if (!pooled.ContainsKey(prefab))
        {
            pooled[prefab] = new List<GameObject>();
        }
        if (!pooled[prefab].Contains(obj))
        {
            pooled[prefab].Add(obj);
        }
    }
}
