using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomRot : MonoBehaviour
{
    Vector3 randDir;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(ChangeRot());
    }

    // Update is called once per frame
    void Update()
    {
        transform.RotateAround(gameObject.transform.position, randDir, speed * Time.deltaTime);
    }


    /// <summary>
    /// Picks a new random axis every 7 to 14 s, since the integer Range excludes its maximum. The
    /// first pick runs in Start, before the first Update.
    /// </summary>
    IEnumerator ChangeRot()
    {
        while (true)
        {
            randDir = new Vector3(Random.Range(-360, 360), Random.Range(-360, 360), Random.Range(-360, 360));
            yield return new WaitForSeconds(Random.Range(7,15));

        }
    }
}
