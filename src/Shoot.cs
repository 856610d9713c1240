/*
 * Fires the player's pooled bullets in the direction of the right joystick, using a cooldown timer
 * that Update counts down and Shooting resets. Shooting takes a pooled bullet, places it at this
 * object with its rotation and passes a bulletTime to its PlayerBullet. The spread, rate, range
 * and straight bonus flags change the bullet count, the cooldown, the bulletTime and the parent
 * the bullets follow. Bomb reuses Shooting to ring the ship with bullets. In game mode 3, ammo
 * from Getter gates each shot and gamemode3Speed replaces the cooldown.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shoot : MonoBehaviour
{
    public GameObject ship;
    public GameObject bullet;
    public float shootingFrequence;
    /// <summary>
    /// Seconds left before the next shot. Firing is allowed once it reaches zero or below.
    /// </summary>
    private float shootingTimer;
    public RightJoystick rightController;
    public bool shootingBonusActive;
    public GameObject container;
    public float bombTime;

    //bonus actifs
    [HideInInspector]
    public bool frequenceBonusIsActive;

    [HideInInspector]
    public bool rangeBonusIsActive;

    [HideInInspector]
    public bool straightBonusIsActive;

    public GameObject bombParentObject;

    //pool
    [Space(20)]
    public GameObject pooledObject;
    public bool joystickOn = true;
    public List<GameObject> pooledObjects;
    public int pooledAmount = 20;
    public bool willGrow = true;
    /// <summary>
    /// Counts regular bullets fired. Every 1000 adds one to the saved ShotCount key and the counter
    /// resets.
    /// </summary>
    public int nbBulletShot;

    public float gamemode3Speed = 0.15f;

    /// <summary>
    /// Pre-creates pooledAmount inactive bullets under container. GetPooledObject iterates this
    /// list, so Start must have run before any shot.
    /// </summary>
    private void Start()
    {
        nbBulletShot = 0;
        pooledObjects = new List<GameObject>();

        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.transform.parent = container.transform;
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    /// <summary>
    /// Returns the first reusable bullet. A destroyed entry is replaced in place with a fresh
    /// inactive one; otherwise the first entry not active in the hierarchy is taken. If all are in
    /// use, a new bullet is appended when willGrow is set, else null is returned. Example: with 20
    /// bullets all flying and willGrow on, the call adds index 20.
    /// </summary>
    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (pooledObjects[i] == null)
            {
                GameObject obj = Instantiate(pooledObject);
                obj.transform.parent = container.transform;
                obj.SetActive(false);
                pooledObjects[i] = obj;

                return pooledObjects[i];
            }

            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        //si le pool est trop petit, il se rajoute de base, pas l'arrêter
        if (willGrow)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.transform.parent = container.transform;
            pooledObjects.Add(obj);
            return obj;
        }
        return null;
    }

    void Update()
    {
        if (shootingTimer > 0)
        {
            shootingTimer -= Time.deltaTime;
        }

        if (joystickOn)
        {
            // Any nonzero joystick axis counts as aiming. A centred stick fires nothing.
            if (rightController.GetInputDirection().x != 0 || rightController.GetInputDirection().y != 0)
            {
                if (shootingTimer <= 0)
                {
                    Vector3 direction = new Vector3(rightController.GetInputDirection().x, rightController.GetInputDirection().y, 0);
                    // LookRotation with forward along z turns the object's up axis toward the
                    // stick, a rotation about z only. A stick at (1, 0) points it right.
                    Quaternion rotation = Quaternion.LookRotation(Vector3.forward, direction);
                    gameObject.transform.localRotation = rotation;
                    
                    if (SpawnEnnemi.Instance.currentGamemode == 3)
                    {
                        // In game mode 3 each shot costs one ammo; with none left a click plays,
                        // at the mode's fire rate.
                        if (Getter.Instance.currentAmmo > 0)
                        {
                            Shooting(1, false);
                            Getter.Instance.RemoveAmmoGamemode3();
                        }else
                        {
                            SoundManager.Instance.PlayClicSound();
                            shootingTimer = gamemode3Speed;
                        }
                    }
                    else if (rangeBonusIsActive)
                    {
                        // The range bonus passes 2.3 instead of 1 as bulletTime to each bullet.
                        Shooting(2.3f, false);
                    }
                    else
                    {
                        Shooting(1, false);

                    }
                }
            }
        }
    }

    /// <summary>
    /// Sweeps the z angle from 0 to 357 in 3-degree steps, 120 shots, each flagged as a bomb with
    /// bombTime. With the spread bonus each step yields three bullets, 360 in all. The saved
    /// rotation is restored at the end so aiming is not disturbed. Each Shooting call also resets
    /// the cooldown.
    /// </summary>
    public void Bomb()
    {
        Vector3 previousRotation = gameObject.transform.localEulerAngles;
        gameObject.transform.localEulerAngles = Vector3.zero;

        for (int i = 0; i < 360; i += 3)
        {
            gameObject.transform.localEulerAngles = new Vector3(gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, i);
            Shooting(bombTime, true);
        }
        SoundManager.Instance.PlayBombSound();

        gameObject.transform.localEulerAngles = previousRotation;
    }

    /// <summary>
    /// Fires without checking the cooldown; callers do that. The cooldown is reset even when the
    /// pool returns no bullet.
    /// </summary>
    public void Shooting(float bulletTime, bool isBomb)
    {
        GameObject pooledBullet = GetPooledObject();
        if (pooledBullet != null)
        {
            pooledBullet.transform.position = gameObject.transform.position;
            pooledBullet.transform.rotation = gameObject.transform.rotation;
            // Position, rotation and bulletTime are set before SetActive, so they are in place
            // when the bullet becomes active.
            pooledBullet.GetComponent<PlayerBullet>().bulletTime = bulletTime;

            if (straightBonusIsActive)
            {
                // With the straight bonus, bullets become children of the shooter and so move and
                // turn with it.
                pooledBullet.transform.parent = gameObject.transform;
            }
            else
            {
                pooledBullet.transform.parent = container.transform;
            }

            pooledBullet.SetActive(true);

            
            if(isBomb)
            {
                // Bomb bullets are moved under bombParentObject after activation and are left out
                // of nbBulletShot.
                pooledBullet.transform.parent = bombParentObject.transform;
                pooledBullet.GetComponent<PlayerBullet>().isBomb = true;
            }else
            {
                nbBulletShot++;
                // Only the main bullet's increment is checked, but side bullets add to the count
                // too, so the total can pass 1000 between checks; the >= still catches it.
                // Example: at 998, a spread shot takes it to 999, 1000, 1001, and the next shot's
                // 1002 triggers the save.
                if (nbBulletShot >= 1000)
                {
                    PlayerPrefs.SetInt("ShotCount", PlayerPrefs.GetInt("ShotCount") + 1);
                    nbBulletShot = 0;
                }
            }
            

            if (shootingBonusActive)
            {
                // With willGrow off and the pool full, a side bullet may be null and is skipped.
                GameObject pooledBullet2 = GetPooledObject();
                if (pooledBullet2 != null)
                {
                    pooledBullet2.transform.position = gameObject.transform.position;
                    pooledBullet2.transform.rotation = gameObject.transform.rotation;
                    // Side bullets are turned 25 degrees either way about the local z axis.
                    pooledBullet2.transform.localEulerAngles -= new Vector3(0, 0, 25);
                    pooledBullet2.GetComponent<PlayerBullet>().bulletTime = bulletTime;
                    if (straightBonusIsActive)
                    {
                        pooledBullet2.transform.parent = gameObject.transform;
                    }
                    else
                    {
                        pooledBullet2.transform.parent = container.transform;
                    }

                    if (isBomb)
                    {
                        pooledBullet2.transform.parent = bombParentObject.transform;
                        pooledBullet2.GetComponent<PlayerBullet>().isBomb = true;
                    }
                    else
                    {
                        nbBulletShot++;
                    }
                    pooledBullet2.SetActive(true);
                }

                GameObject pooledBullet3 = GetPooledObject();
                if (pooledBullet3 != null)
                {
                    pooledBullet3.transform.position = gameObject.transform.position;
                    pooledBullet3.transform.rotation = gameObject.transform.rotation;
                    pooledBullet3.transform.localEulerAngles += new Vector3(0, 0, 25);
                    pooledBullet3.GetComponent<PlayerBullet>().bulletTime = bulletTime;
                    if (straightBonusIsActive)
                    {
                        pooledBullet3.transform.parent = gameObject.transform;
                    }
                    else
                    {
                        pooledBullet3.transform.parent = container.transform;
                    }
                
                    if (isBomb)
                    {
                        pooledBullet3.transform.parent = bombParentObject.transform;
                        pooledBullet3.GetComponent<PlayerBullet>().isBomb = true;
                    }
                    else
                    {
                        nbBulletShot++;
                    }
                    pooledBullet3.SetActive(true);
                }

                // One spread sound covers all three bullets. Bombs without the spread bonus play
                // no shot sound here, since Bomb plays its own.
                SoundManager.Instance.PlayShootXSound();
            }
            else if(!isBomb)
            {
                SoundManager.Instance.PlayShootSound();
            }
        }

        if (frequenceBonusIsActive)
        {
            // The rate bonus divides the cooldown by four, so 0.4 seconds becomes 0.1.
            shootingTimer = shootingFrequence / 4f;
        }
        else 
        {
            shootingTimer = shootingFrequence;
        }

        // Game mode 3 overrides both values above with gamemode3Speed, which SpeedShotButton sets
        // to 0.2, 0.1 or 0.05.
        if (SpawnEnnemi.Instance.currentGamemode == 3)
        {
            shootingTimer = gamemode3Speed;
        }
    }
}
