/*
 * Pools spawned objects by prefab name. AddObjectToPool hides an object and files it under its
 * name without the clone suffix. GetSpawnObjectByPrefab hands back a hidden pooled match or
 * instantiates a new one. Typed lookups build a Resources path from spawnPaths and the id, and the
 * edit-mode getters instantiate fresh copies outside the pool.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 生成物的对象池：按prefab取出或新建，用完放回池中
/// </summary>
public class SpawnManager : MonoBehaviour
{
    private static SpawnManager instance;
    public static SpawnManager Instance
    {
        get
        {
            if (instance == null)
                instance = GameObject.FindObjectOfType<SpawnManager>();
            return instance;
        }
    }

    private Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        // The latest Awake becomes the instance, and only the object still holding it clears it
        // here.
        if (instance == this)
            instance = null;
    }

    public void Initialize(OnAssetLoaded callback)
    {
        // Forgets every pooled object without destroying it, then runs the callback immediately.
        pools.Clear();
        if (callback != null)
            callback();
    }

    static string PoolKey(string name)
    {
        // Instantiate names copies like "Obstacle_3(Clone)", so cutting at the suffix gives
        // "Obstacle_3", the same key as the prefab itself.
        int i = name.IndexOf("(Clone)");
        return i >= 0 ? name.Substring(0, i) : name;
    }

    /// <summary>
    /// 放回对象池：隐藏，等待再次取出
    /// </summary>
    public void AddObjectToPool(GameObject obj)
    {
        if (obj == null)
            return;
        obj.SetActive(false);
        string key = PoolKey(obj.name);
        List<GameObject> pool;
        if (!pools.TryGetValue(key, out pool))
            pools[key] = pool = new List<GameObject>();
        // The Contains check keeps an object that is returned twice from appearing twice in its
        // list.
        if (!pool.Contains(obj))
            pool.Add(obj);
    }

    /// <summary>
    /// 按prefab取出一个隐藏的对象，池中没有时新建
    /// </summary>
    public GameObject GetSpawnObjectByPrefab(GameObject prefab)
    {
        List<GameObject> pool;
        if (pools.TryGetValue(PoolKey(prefab.name), out pool))
        {
            // Entries destroyed elsewhere compare equal to null in Unity and are dropped before
            // the search.
            pool.RemoveAll(o => o == null);
            GameObject free = pool.Find(o => !o.activeSelf);
            if (free != null)
            {
                pool.Remove(free);
                free.SetActive(true);
                return free;
            }
        }
        return (GameObject)Instantiate(prefab);
    }

    public string[] spawnPaths = { "Obstacles/Obstacle_", "Pickups/Pickup_", "Props/Prop_", "Monsters/Monster_" };   //按SpawnType：prefab路径+id

    GameObject SpawnPrefab(SpawnType type, int id)
    {
        // Index 1 with id 12, for example, loads Pickups/Pickup_12; a missing resource yields
        // null.
        return Resources.Load(spawnPaths[(int)type] + id, typeof(GameObject)) as GameObject;
    }

    /// <summary>
    /// 按类型和id取出一个对象（池中没有时新建）
    /// </summary>
    public GameObject GetSpawnObject(SpawnType type, int id)
    {
        GameObject prefab = SpawnPrefab(type, id);
        return prefab != null ? GetSpawnObjectByPrefab(prefab) : null;
    }

    public GameObject GetObjectFromPool(int obstacleID)
    {
        return GetSpawnObject(SpawnType.障碍物, obstacleID);
    }

    /// <summary>
    /// 编辑时摆放：新建，不用对象池
    /// </summary>
    public GameObject GetSpawnObjectInEdit(SpawnType type, int id)
    {
        GameObject prefab = SpawnPrefab(type, id);
        return prefab != null ? (GameObject)Instantiate(prefab) : null;
    }

    public GameObject GetSpawnObjectInEdit(int obstacleID)
    {
        return GetSpawnObjectInEdit(SpawnType.障碍物, obstacleID);
    }
}
