using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps pooled objects inactive, by their pool name, until they are used again.
/// </summary>
public class ObjectPool : Singleton<ObjectPool>
{
    private Dictionary<string, List<GameObject>> _pool = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// The item goes under parent, or under the pool when none is given.
    /// </summary>
    public void PushToPool(string itemName, GameObject item, Transform parent = null)
    {
        item.SetActive(false);
        item.transform.SetParent(parent == null ? transform : parent);

        if (!_pool.ContainsKey(itemName))
            _pool[itemName] = new List<GameObject>();
        _pool[itemName].Add(item);
    }
}
