/*
 * Moves a projectile around the sphere about its own right axis. Each time it is enabled, a timer
 * deactivates it after bulletTime scaled seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    GameObject sphere;
    public float speed;
    public float bulletTime;

    [HideInInspector]
    public bool isBomb;

    // Start is called before the first frame update
    void Start()
    {
        sphere = GameObject.FindGameObjectWithTag("Sphere");
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.RotateAround(sphere.transform.position, transform.right, speed * Time.deltaTime);
    }

    private void OnEnable()
    {
        StartCoroutine(Timer());
    }

    private void OnDisable()
    {
        // Clearing the flag on disable means a reused bullet never starts as a bomb.
        isBomb = false;
    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(bulletTime);
        isBomb = false;
        gameObject.SetActive(false);
    }
}
