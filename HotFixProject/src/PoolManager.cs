/*
 * Keeps deactivated GameObjects in lists keyed by name so they can be reused instead of created
 * again. GetInstance must run first, because its Init call creates the dictionary. SetGameObject
 * files an object under its current name. GetGameObject looks up objName plus "(Clone)", the
 * suffix Unity gives to Instantiate copies. It takes the first pooled entry, or else instantiates
 * Prefabs/objName from Resources, or GameSanXiao.Instance.GeZiPrefab when that load fails.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager
{
    public static PoolManager Instance;

    /// <summary>
    /// Stays null until the first GetInstance call, so the pool methods need an instance obtained
    /// through GetInstance.
    /// </summary>
    static Dictionary<string, List<GameObject>> pool;
    /// <summary>
    /// 构造
    /// </summary>
    /// <returns></returns>
    public static PoolManager GetInstance()
    {
        if (Instance == null)
        {
            Instance = new PoolManager();
            Init();
        }

        return Instance;
    }
    static void Init()
    {
        pool = new Dictionary<string, List<GameObject>>();

    }

    /// <summary>
    /// 把格子进行回收
    /// </summary>
    /// <param name="Current"></param>
    public void SetGameObject(GameObject Current)
    {
        Current.SetActive(false);
        // Keyed by the name the object has now, so only objects named "<name>(Clone)" can later
        // come back out of GetGameObject.
        if (!pool.ContainsKey(Current.name))
        {
            List<GameObject> temp = new List<GameObject>();
            temp.Add(Current);
            pool[Current.name] = temp;

        }
        else
        {
            pool[Current.name].Add(Current);
        }
    }

    /// <summary>
    /// 从对象池中取得一个格子
    /// </summary>
    /// <param name="objName"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public GameObject GetGameObject(string objName, Transform parent = null)
    {
        GameObject TempGameObject;
        string name = objName + "(Clone)";
        if (pool.ContainsKey(name) && pool[name].Count > 0)
        {
            TempGameObject = pool[name][0];
            // Reused objects get their scale set back to one. Their position is left as it was
            // when they were pooled.
            TempGameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // Removes the first matching entry, which is the one at index 0 just taken.
            pool[name].Remove(pool[name][0]);

        }
        else
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/" + objName);
            if (prefab == null)
            {
                prefab = GameSanXiao.Instance.GeZiPrefab;
            }

            TempGameObject = GameObject.Instantiate(prefab);

        }
        TempGameObject.SetActive(true);
        // A null parent moves the object to the scene root.
        TempGameObject.transform.SetParent(parent);
        return TempGameObject;

    }
}
