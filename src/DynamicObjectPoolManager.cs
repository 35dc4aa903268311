/*
 * Hands out pooled objects by PoolType. It returns the first inactive object it made earlier, or
 * else instantiates the prefab at the enum's index. Callers give an object back simply by
 * deactivating it. Each type's list is created on its first request.
 */
using System.Collections.Generic;
using UnityEngine;

public enum PoolType
{
    PlantBehaviorDisplay
}

public class DynamicObjectPoolManager : MonoBehaviour
{
    public static DynamicObjectPoolManager Instance;
    public GameObject[] prefabs; // 按 PoolType 的顺序
    private readonly Dictionary<PoolType, List<GameObject>> pools = new Dictionary<PoolType, List<GameObject>>();

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 取出池中隐藏的对象，没有则新建一个
    /// </summary>
    public GameObject GetFromPool(PoolType poolType)
    {
        if (!pools.TryGetValue(poolType, out List<GameObject> pool))
        {
            pool = new List<GameObject>();
            pools[poolType] = pool;
        }
        foreach (GameObject pooled in pool)
        {
            if (!pooled.activeSelf)
            {
                pooled.SetActive(true);
                return pooled;
            }
        }
        // PoolType.PlantBehaviorDisplay is 0, so this clones prefabs[0]; the new object is
        // activated and kept in the list for reuse.
        GameObject created = Instantiate(prefabs[(int)poolType]);
        created.SetActive(true);
        pool.Add(created);
        return created;
    }
}
