/*
 * Keeps one pool of reusable enemy instances for each prefab in enemies, reached through the
 * Instance singleton. Start fills each pool with pooledAmount inactive copies parented to this
 * object. GetPooledObject returns an inactive copy, replaces destroyed ones, and grows the pool
 * when allowed. SpawnEnemy and BossSpawnEnemy place and activate the result, and the boss version
 * also marks it as spawned by a boss.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyPoolList : MonoBehaviour
{
    public List<GameObject> enemies;
    public List<List<GameObject>> pooledObjects;
    public int pooledAmount = 30;
    public bool willGrow = true;
    public int indexFollower;
    public int indexSmallFollower;
    public int indexFastFollower;
    public int indexTick;
    public int indexRand;
    public int indexFront;
    public int indexMeteorite;
    public int indexBlackHole;


    private static EnemyPoolList _instance;
    public static EnemyPoolList Instance
    {
        get
        {
            return _instance;
        }
    }


    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            // A second instance destroys itself, so Instance keeps pointing at the first.
            Destroy(transform.gameObject); return;
        }
    }

    void Start()
    {
        // The pools exist only after Start, so spawn calls made before Start has run find no
        // lists.
        pooledObjects = new List<List<GameObject>>();
        for (int i = 0; i < enemies.Count; i++)
        {
            List<GameObject> list = new List<GameObject>();
            pooledObjects.Add(list);
        }
        for (int index = 0; index < enemies.Count; index++)
        {
            List<GameObject> list = pooledObjects[index];
            for (int i = 0; i < pooledAmount; i++)
            {
                GameObject obj = Instantiate(enemies[index]);
                obj.transform.parent = transform;
                obj.SetActive(false);
                list.Add(obj);
            }
            pooledObjects[index] = list;
        }
    }

    public GameObject GetPooledObject(int index)
    {
        List<GameObject> list = pooledObjects[index];
        for (int i = 0; i < list.Count; i++)
        {
            // Unity reports destroyed objects as null, so a destroyed enemy's slot is refilled
            // with a new inactive copy, which is then returned.
            if (list[i] == null)
            {
                GameObject obj = Instantiate(enemies[index]);
                obj.transform.parent = transform;
                obj.SetActive(false);
                list[i] = obj;
                return list[i];
            }
            if (!list[i].activeInHierarchy)
            {
                return list[i];
            }
        }
        // When every copy is active, willGrow adds a new instance to the pool; otherwise null is
        // returned.
        if (willGrow)
        {
            GameObject obj = Instantiate(enemies[index]);
            obj.transform.parent = transform;
            list.Add(obj);
            return obj;
        }
        pooledObjects[index] = list;
        return null;
    }

    public GameObject SpawnEnemy(int index, Vector3 pos)
    {
        GameObject tmp = GetPooledObject(index);
        tmp.transform.position = pos;
        tmp.SetActive(true);

        return tmp;
    }
    public GameObject BossSpawnEnemy(int index, Vector3 pos)
    {
        GameObject tmp = GetPooledObject(index);
        tmp.transform.position = pos;
        tmp.SetActive(true);
        tmp.GetComponent<EnnemyManager>().spawnedByBoss = true;
        return tmp;
    }
}
