/*
 * Handles a collectible that waits until a getter trigger touches it, then flies toward the
 * Getter-tagged object. It pays out on arrival: plain points deactivate for reuse, diamonds are
 * destroyed after scoring, and rush points also spawn a rush diamond and one enemy. StartDestroyCo
 * lets an uncollected item blink and expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Point : MonoBehaviour
{
    [HideInInspector]
    public bool isTake;
    GameObject getter;
    public float speed;
    public float distTake;
    Material startMaterial;
    public float timeToDestroy;
    public bool isPoint;
    public bool isDiamond;
    public bool isRushPoint;
    GameObject sphere;



    // Start is called before the first frame update
    void Start()
    {
        getter = GameObject.FindGameObjectWithTag("Getter");

        if (isRushPoint)
        {
            sphere = GameObject.FindGameObjectWithTag("Sphere");
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "PointGetter")
        {
            isTake = true;
        }

        if (col.tag == "PointBonusGetter")
        {
            isTake = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (isTake)
        {
            float speedRegulation;
            // Boost slows time to 0.1, so a tenfold speed keeps the pull at about its normal
            // real-time pace.
            if (Movement.Instance.boostOn)
            {
                speedRegulation = speed * 10;
            }
            else
            {
                speedRegulation = speed;
            }
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, getter.transform.position, Time.deltaTime * speedRegulation);

            // The three type flags are checked independently. Plain points are deactivated rather
            // than destroyed because they come from PointSpawner's pool.
            if (Vector3.Distance(gameObject.transform.position, getter.transform.position) < distTake)
            {
                if (isPoint)
                {
                    Getter.Instance.GetPoint();
                    gameObject.SetActive(false);                                    
                }
                if(isDiamond)
                {
                    SoundManager.Instance.PlayDiamondSound();
                    Getter.Instance.GetDiamond();
                    Destroy(gameObject);
                }
                if(isRushPoint)
                {

                        SoundManager.Instance.PlayDiamondSound();
                        Getter.Instance.GetPoint();
                        sphere.GetComponent<SpawnEnnemi>().InstantiateRushDiamond();
                        sphere.GetComponent<SpawnEnnemi>().SpawnOneTypeEnnemy(1, 1);

                        Destroy(gameObject);
                 
                }

            }
        }
    }

    public void StartDestroyCo()
    {
        StartCoroutine(Destroying());
    }

    /// <summary>
    /// After timeToDestroy, the item blinks black and white three times at 0.3 seconds per colour
    /// (1.8 seconds), then deactivates. All waits use scaled time.
    /// </summary>
    IEnumerator Destroying()
    {        
        yield return new WaitForSeconds(timeToDestroy);
        for (int i = 0; i < 3; i++)
        {
            gameObject.GetComponent<Renderer>().material.color = Color.black;
            yield return new WaitForSeconds(0.3f);
            gameObject.GetComponent<Renderer>().material.color = Color.white; 
            yield return new WaitForSeconds(0.3f);

        }
        gameObject.SetActive(false);

    }
}
