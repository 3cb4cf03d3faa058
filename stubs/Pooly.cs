// Stand-in for the Ez.Pooly pooling plug-in: a small working pool. Despawned clones are
// deactivated and reused by the next Spawn of the same prefab.
using System.Collections.Generic;
using UnityEngine;

namespace Ez.Pooly
{
  public static class Pooly
  {
    static readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
    static readonly Dictionary<Transform, List<Transform>> free = new Dictionary<Transform, List<Transform>>();

    public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation) => Spawn(prefab, position, rotation, null);
    public static Transform Spawn(Transform prefab, Vector3 position, Vector3 eulerAngles) => Spawn(prefab, position, Quaternion.Euler(eulerAngles), null);

    public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation, Transform parent)
    {
      if (free.TryGetValue(prefab, out List<Transform> list))
      {
        list.RemoveAll(t => t == null);
        if (list.Count > 0)
        {
          Transform t = list[list.Count - 1];
          list.RemoveAt(list.Count - 1);
          t.SetParent(parent, false);
          t.position = position;
          t.rotation = rotation;
          t.gameObject.SetActive(true);
          return t;
        }
      }
      Transform clone = Object.Instantiate(prefab, position, rotation, parent);
      prefabOf[clone] = prefab;
      return clone;
    }

    /// <summary>A clone goes back to its pool; anything else is destroyed.</summary>
    public static void Despawn(Transform clone)
    {
      if (!prefabOf.TryGetValue(clone, out Transform prefab))
      {
        Object.Destroy(clone.gameObject);
        return;
      }
      if (!clone.gameObject.activeSelf) return;
      clone.gameObject.SetActive(false);
      if (!free.ContainsKey(prefab)) free[prefab] = new List<Transform>();
      free[prefab].Add(clone);
    }
  }
}
