/*
 * Keeps a pool of point objects, created inactive as children of this object in Start.
 * GetPooledObject hands out the first inactive entry, recreating destroyed ones, or grows the list
 * when willGrow is set. SpawnPoint places a pooled point, resets its pickup state and colour, and
 * starts its expiry timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointSpawner : MonoBehaviour
{
    public static PointSpawner Instance { get { return _instance; } }
    private static PointSpawner _instance;

    public GameObject pooledObject;
    public int pooledAmount = 100;
    public List<GameObject> pooledObjects;
    public bool willGrow = true;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(transform.gameObject);
            return;
        }
    }
    void Start()
    {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.transform.parent = gameObject.transform;
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            // A destroyed entry compares equal to null in Unity, so its slot is refilled with a
            // fresh inactive copy.
            if (pooledObjects[i] == null)
            {
                GameObject obj = Instantiate(pooledObject);
                obj.transform.parent = gameObject.transform;
                obj.SetActive(false);
                pooledObjects[i] = obj;

                return pooledObjects[i];
            }
            else if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        // Reached only when every entry is active; without willGrow, the caller gets null.
        if (willGrow)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.transform.parent = gameObject.transform;
            pooledObjects.Add(obj);
            return obj;
        }

        return null;
    }

    public void SpawnPoint(Vector3 pos)
    {
        GameObject spawnedPoint = GetPooledObject();
        if (spawnedPoint != null)
        {
            spawnedPoint.transform.position = pos;
            // The object is activated before StartDestroyCo, because Unity cannot start a
            // coroutine on an inactive object.
            spawnedPoint.SetActive(true);
            spawnedPoint.GetComponent<Point>().isTake = false;
            spawnedPoint.GetComponent<Renderer>().material.color = Color.white;
            spawnedPoint.GetComponent<Point>().StartDestroyCo();
        }
    }
}
