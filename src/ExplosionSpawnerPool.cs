/*
 * Keeps a single pool of explosion particle objects. Start pre-fills the pool with pooledAmount
 * inactive children. SpawnExplosion takes a free entry, places it, gives it the caller's material,
 * plays it and, after one second, deactivates it so the entry is free again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionSpawnerPool : MonoBehaviour
{
    #region Fields
    private static ExplosionSpawnerPool _instance;

    public GameObject pooledObject;
    public int pooledAmount = 10;

    public bool willGrow = true;

    public List<GameObject> pooledObjects;
    #endregion

    #region Properties
    public static ExplosionSpawnerPool Instance { get { return _instance; } }
    #endregion

    #region CallBack
    /// <summary>
    /// A second instance destroys its own GameObject, so Instance keeps pointing at the first one.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.transform.gameObject);

            return;
        }
    }

    // Use this for initialization
    void Start()
    {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.transform.parent = this.transform;
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Scans the list in order. A destroyed entry is replaced in place and returned. Otherwise the
    /// first inactive entry is returned. If none is free, the pool either appends a new object,
    /// which is left active, or returns null.
    /// </summary>
    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (pooledObjects[i] == null)
            {
                GameObject obj = Instantiate(pooledObject);
                obj.transform.parent = this.transform;
                obj.SetActive(false);
                pooledObjects[i] = obj;
                return pooledObjects[i];
            }
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.transform.parent = this.transform;
            pooledObjects.Add(obj);
            return obj;
        }

        return null;
    }


    public void SpawnExplosion(Vector3 pos, Material mat)
    {
        GameObject currentExplosion = GetPooledObject();
        // When the pool is full and cannot grow, no explosion is shown.
        if (currentExplosion != null)
        {
            currentExplosion.transform.position = pos;
            currentExplosion.GetComponent<Renderer>().material = mat;
            currentExplosion.SetActive(true);
            currentExplosion.GetComponent<ParticleSystem>().Play();
            StartCoroutine(SetExplosionFalse(currentExplosion));
        }
    }

    /// <summary>
    /// The coroutine runs on the pool rather than on the enemy, so deactivating the enemy does not
    /// stop the cleanup.
    /// </summary>
    IEnumerator SetExplosionFalse(GameObject currentExplosion)
    {
        yield return new WaitForSeconds(1);
        currentExplosion.SetActive(false);
    }
    #endregion
}
