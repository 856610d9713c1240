/*
 * Drives one pooled enemy that moves over the surface of a sphere, hurts the player on contact and
 * drops rewards when shot down. Start looks up the tagged player, sphere, container and bonus
 * parent. OnEnable resets the per-life state each time the object is taken from a pool. Update
 * pulls the enemy toward the sphere surface, checks for contact with the player and, once the
 * enemy is close enough, turns it about the sphere centre according to its type flag.
 * OnTriggerEnter counts bullet hits and, at zero life, records the kill, spawns points, a bonus or
 * a diamond and child enemies before Explode deactivates the object. The type flags are tested in
 * a fixed order, so the first true flag decides the behaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnnemyManager : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Cap for currentSpeed, which is given to RotateAround as degrees per second. Starting from 0
    /// it grows by 10 per second, or 30 per second in gamemode 3, so 20 is reached in about 2 s or
    /// about 0.67 s.
    /// </summary>
    public float Speed = 20f;
    /// <summary>
    /// Follower types that come within this distance of the player deal ennemiDamage and explode.
    /// </summary>
    public float snapDist = 0.01f;
    public List<GameObject> ennemysPrefabs = new List<GameObject>();
    /// <summary>
    /// The type flags are meant to be exclusive. With none set, a kill counts as violet and Update
    /// applies no rotation.
    /// </summary>
    public bool follower;
    public bool followerR;
    public bool followerSmall;

    public bool front;
    public bool tick;
    public bool blackHole;
    public bool rander;
    /// <summary>
    /// Start and OnEnable overwrite this with 1, or 15 for a black hole.
    /// </summary>
    public int life;
    GameObject playerShip;
    public int ennemiDamage;
    GameObject sphere;
    Transform Target;
    Vector3 CrossProd;
    Vector3 Centre;
    /// <summary>
    /// When true, Update eases the enemy toward its projection on the sphere surface each frame.
    /// </summary>
    public bool gravity = false;
    Vector3 newLocation;

    /// <summary>
    /// Set in Start to the enemy's x scale plus 0.1. Update uses it to decide when movement begins.
    /// </summary>
    public float sphereSnap;

    Vector3 randDir;
    bool tickOn;
    public float tickTime;
    /// <summary>
    /// The timer waits blackHoleTime - 5 s, then blinks five times at 0.3 + 0.7 s each. Spawning
    /// therefore starts blackHoleTime seconds after the timer begins; with 12, that is a 7 s wait
    /// followed by 5 s of blinking.
    /// </summary>
    public float blackHoleTime;
    /// <summary>
    /// Base number of enemies a black hole releases. The timer adds a random extra of 0 to level -
    /// 1.
    /// </summary>
    public int nbEntiteBlackSpawn;
    bool blackHoleStart;
    public Material purple;
    Material currentMaterial;

    /// <summary>
    /// In gamemode 3 a kill overwrites this with 5 or 0.
    /// </summary>
    public int nbPointInstancied;
    public GameObject bonus;
    /// <summary>
    /// The roll is Random.Range(0, 1000), which gives 0..999, and it passes when the roll is &lt;=
    /// this value. The chance is (value + 1) / 1000, so 50 gives 51 in 1000.
    /// </summary>
    public int permileBonusSpawn;
    public GameObject smallFollower;
    public Material white;
    public GameObject diamond;
    public int permileDiamondSpawn;
    /// <summary>
    /// Makes the bonus roll pass regardless of the permille. Explode clears it.
    /// </summary>
    public bool spawnBonus = false;
    public float multiplicator;
    public GameObject bonusParent;
    /// <summary>
    /// Blocks bonus drops. Explode clears it, so a reused enemy does not keep the flag.
    /// </summary>
    public bool spawnedByBoss = false;

    /// <summary>
    /// dirOK and currentSpeed are reset in Explode, so a reused enemy starts from rest and picks
    /// its direction again.
    /// </summary>
    bool dirOK;
    float currentSpeed;

    GameObject parent;
    #endregion

    #region CallBack
    private void Start()
    {
        life = 1;
        if (blackHole)
        {
            life = 15;
        }
        bonusParent = GameObject.FindGameObjectWithTag("BonusParent");
        playerShip = GameObject.FindGameObjectWithTag("Player");
        sphere = GameObject.FindGameObjectWithTag("Sphere");
        parent = GameObject.FindGameObjectWithTag("EnnemyContainer");
        // Centre is cached once here, while Update reads the sphere's position live every frame.
        Centre = sphere.transform.position;
        Target = playerShip.transform;
        // Random integer components in [-360, 359] that serve as a rotation axis.
        randDir = new Vector3(UnityEngine.Random.Range(-360, 360), UnityEngine.Random.Range(-360, 360), UnityEngine.Random.Range(-360, 360));

        sphereSnap = transform.localScale.x + 0.1f;
    }
    /// <summary>
    /// Runs on every activation, including reuse from a pool. Deactivation stops coroutines, so
    /// TickTimer is restarted here.
    /// </summary>
    private void OnEnable()
    {
        life = 1;
        if (blackHole)
        {
            life = 15;
        }
        if (blackHole)
        {
            // Undoes the material swaps made by BlackHoleTimer.
            gameObject.GetComponent<Renderer>().material = white;
        }
        // Lets a reused black hole start its timer again.
        blackHoleStart = false;
        randDir = new Vector3(UnityEngine.Random.Range(-360, 360), UnityEngine.Random.Range(-360, 360), UnityEngine.Random.Range(-360, 360));
        if (tick || rander)
        {
            StartCoroutine(TickTimer());
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerBullet")
        {
            // Each player bullet removes one life. The bullet is deactivated whether or not the
            // enemy dies.
            life--;
            if (blackHole)
            {
                // Flashes the black hole black for a moment on each hit.
                StartCoroutine(Blink());
            }
            if (life <= 0)
            {
                if (follower)
                {
                    PlayerPrefs.SetInt("PinkKill", PlayerPrefs.GetInt("PinkKill") + 1);
                }
                else if (followerR)
                {
                    PlayerPrefs.SetInt("GreenKill", PlayerPrefs.GetInt("GreenKill") + 1);
                }
                else if (followerSmall)
                {
                    PlayerPrefs.SetInt("RedKill", PlayerPrefs.GetInt("RedKill") + 1);
                    SpawnEnnemi.Instance.nbRedKill++;
                    // In gamemode 0, every 100th red kill resets the counter, adds one to
                    // MassGamemode and shows the mass mission.
                    if (SpawnEnnemi.Instance.nbRedKill >= 100 && SpawnEnnemi.Instance.currentGamemode == 0)
                    {
                        SpawnEnnemi.Instance.nbRedKill = 0;
                        PlayerPrefs.SetInt("MassGamemode", (PlayerPrefs.GetInt("MassGamemode") + 1));
                        MissionModeDisplay.Instance.ActiveMassMission();
                    }
                }
                else if (front)
                {
                    PlayerPrefs.SetInt("YellowKill", PlayerPrefs.GetInt("YellowKill") + 1);
                    SpawnEnnemi.Instance.nbYellowKill++;
                    // Same as the red counter, but every 50th yellow kill unlocks the rush
                    // mission.
                    if (SpawnEnnemi.Instance.nbYellowKill >= 50 && SpawnEnnemi.Instance.currentGamemode == 0)
                    {
                        SpawnEnnemi.Instance.nbYellowKill = 0;
                        PlayerPrefs.SetInt("RushGamemode", (PlayerPrefs.GetInt("RushGamemode") + 1));
                        MissionModeDisplay.Instance.ActiveRushMission();
                    }
                }
                else if (tick)
                {
                    PlayerPrefs.SetInt("BlueKill", PlayerPrefs.GetInt("BlueKill") + 1);
                }
                else if (blackHole)
                {
                    PlayerPrefs.SetInt("WhiteKill", PlayerPrefs.GetInt("WhiteKill") + 1);
                }
                else if (rander)
                {
                    PlayerPrefs.SetInt("OrangeKill", PlayerPrefs.GetInt("OrangeKill") + 1);
                }
                else
                {
                    PlayerPrefs.SetInt("VioletKill", PlayerPrefs.GetInt("VioletKill") + 1);
                }
                // No points are spawned in gamemode 1. In gamemode 3, only small followers spawn
                // points, 5 each and only while spawnAmmu is set.
                if (SpawnEnnemi.Instance.currentGamemode != 1)
                {
                    if (SpawnEnnemi.Instance.currentGamemode == 3)
                    {
                        if (SpeedShotButton.Instance.spawnAmmu && followerSmall)
                        {
                            nbPointInstancied = 5;
                        }
                        else
                        {
                            nbPointInstancied = 0;
                        }
                    }
                    for (int i = 0; i < nbPointInstancied; i++)
                    {
                        // Scatters each point within about 0.67 units of the enemy.
                        PointSpawner.Instance.SpawnPoint(transform.position + (UnityEngine.Random.insideUnitSphere / 1.5f));
                    }
                }



                // Kills by bombs drop nothing. A non-black-hole enemy first tries a bonus, which
                // needs the roll or spawnBonus, room under nbBonusMax, no boss origin and a
                // gamemode other than 2 or 3. Only if no bonus spawned does it roll for a diamond,
                // and only in gamemode 0.
                if (!blackHole && !other.GetComponent<PlayerBullet>().isBomb)
                {
                    bool bonusSpawned = false;
                    int nb = UnityEngine.Random.Range(0, 1000);
                    if (nb <= permileBonusSpawn || spawnBonus == true)
                    {
                        if (BonusManager.Instance.nbBonus < BonusManager.Instance.nbBonusMax && spawnedByBoss == false && SpawnEnnemi.Instance.currentGamemode != 2 && SpawnEnnemi.Instance.currentGamemode != 3)
                        {
                            BonusManager.Instance.addBonus();
                            GameObject bonusbis = Instantiate(bonus, this.gameObject.transform.position, UnityEngine.Random.rotation);
                            bonusbis.transform.parent = bonusParent.transform;
                            bonusSpawned = true;
                        }
                    }
                    if (!bonusSpawned)
                    {
                        int nb2 = UnityEngine.Random.Range(0, 1000);
                        if(nb2 <= permileDiamondSpawn && SpawnEnnemi.Instance.currentGamemode == 0)
                        {
                            Instantiate(diamond, this.gameObject.transform.position, UnityEngine.Random.rotation);
                        }
                    }

                }
                // Black holes skip the bonus and only roll for a diamond.
                if (blackHole && !other.GetComponent<PlayerBullet>().isBomb)
                {
                    int nb2 = UnityEngine.Random.Range(0, 1000);
                    if (nb2 <= permileDiamondSpawn && SpawnEnnemi.Instance.currentGamemode == 0)
                    {
                        Instantiate(diamond, this.gameObject.transform.position, UnityEngine.Random.rotation);
                    }
                }



                // A follower splits into three small followers at unit offsets forward, right and
                // back. In gamemode 3 they are put under the mass-wave parent.
                if (follower)
                {
                    GameObject forwardFollower = EnemyPoolList.Instance.SpawnEnemy(EnemyPoolList.Instance.indexSmallFollower, transform.position + Vector3.forward);
                    GameObject rightFollower = EnemyPoolList.Instance.SpawnEnemy(EnemyPoolList.Instance.indexSmallFollower, transform.position + Vector3.right);
                    GameObject backFollower = EnemyPoolList.Instance.SpawnEnemy(EnemyPoolList.Instance.indexSmallFollower, transform.position - Vector3.forward);
                    if (SpawnEnnemi.Instance.currentGamemode == 3)
                    {
                        forwardFollower.transform.parent = SpawnEnnemi.Instance.parentMassWave.transform;
                        rightFollower.transform.parent = SpawnEnnemi.Instance.parentMassWave.transform;
                        backFollower.transform.parent = SpawnEnnemi.Instance.parentMassWave.transform;
                    }
                }
                other.gameObject.SetActive(false);
                Multiplicator.Instance.UpX(multiplicator);
                Explode();




            }
            else
            {
                other.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Shared end of life for bullet kills, player contact and the black-hole timer. It plays
    /// feedback, moves the object back under the container, clears the per-life state and
    /// deactivates the object, which also stops its coroutines.
    /// </summary>
    void Explode()
    {
        if(ActiveVibrations.Instance.vibrate)
        {
            Vibration.Vibrate(60);
        }

        // Renderer.material gives this object its own material instance, so the white colour set
        // for a black hole only affects this enemy and its explosion.
        Material explosionMat = gameObject.GetComponent<Renderer>().material;
        if (blackHole)
        {
            explosionMat.color = Color.white;
        }
        if (ActiveExplosions.Instance.explode)
        {
            ExplosionSpawnerPool.Instance.SpawnExplosion(this.transform.position, explosionMat);
        }
        // Returns the enemy to the container, undoing any mass-wave parenting.
        transform.parent = parent.transform;
        SoundManager.Instance.PlayKillSound();
        spawnBonus = false;
        dirOK = false;
        currentSpeed = 0;
        spawnedByBoss = false;
        gameObject.SetActive(false);
    }

    IEnumerator Blink()
    {
        this.gameObject.GetComponent<Renderer>().material.color = Color.black;
        // A wait shorter than one frame resumes on the next frame, so the black flash lasts about
        // a frame.
        yield return new WaitForSeconds(0.005f);
        this.gameObject.GetComponent<Renderer>().material.color = white.color;
    }
    
    void Update()
    {
        newLocation = gameObject.transform.position;

        float sphereRadius = sphere.transform.localScale.x / 2;
        Vector3 sphereCentre = sphere.transform.position;
        float dist = Vector3.Distance(newLocation, sphereCentre);

        Vector3 dif = newLocation - sphereCentre;
        // Scales the offset from the centre to the sphere radius to project onto the surface. With
        // a sphere scale of 10 (radius 5) and an enemy 8 units away, the offset is multiplied by
        // 5/8.
        dif *= (sphereRadius / dist);
        newLocation = sphereCentre + dif;
        if(gravity)
        {
            // Using Time.deltaTime as the lerp factor closes only a small fraction of the gap each
            // frame.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, newLocation, Time.deltaTime);
        }
        // Contact with the player is a distance test: half the enemy's scale plus 0.25. The return
        // skips movement for that frame.
        if(Vector3.Distance(gameObject.transform.position, playerShip.transform.position) < (gameObject.transform.localScale.x/2 + 0.25f))
        {
            LifeDisplay.Instance.ChangeLife(-ennemiDamage);
            Explode();
            return;
        }
        // Movement only begins once the distance minus 10 is below sphereSnap. With sphereSnap
        // 1.1, that means closer than 11.1.
        if(Vector3.Distance(sphere.transform.position, gameObject.transform.position) - 10 < sphereSnap)
        {
            if (currentSpeed < Speed)
            {
                currentSpeed += 10 * Time.deltaTime;
                if (SpawnEnnemi.Instance.currentGamemode == 3)
                {
                    currentSpeed += 20 * Time.deltaTime;
                }
            }
            // This extra acceleration is outside the cap check, so followerR keeps speeding up
            // past Speed.
            if (followerR)
            {
                currentSpeed += 1 * Time.deltaTime;
            }
            // Runs once per life. The axis perpendicular to both centre-to-enemy and
            // centre-to-player puts front and tick enemies on the great circle through the
            // player's position at that moment. Rander enemies keep their random axis.
            if(!dirOK && !rander)
            {
                dirOK = true;
                Target = playerShip.transform;
                
                CrossProd = Vector3.Cross(transform.position - Centre, Target.position - Centre).normalized;
                randDir = CrossProd;
            }
            
            if(follower ||followerR ||followerSmall)
            {
                // Followers recompute the axis every frame, so they keep tracking the player as it
                // moves.
                CrossProd = Vector3.Cross(transform.position - Centre, Target.position - Centre).normalized;
                
                if(Mathf.Abs(Vector3.Distance(transform.position , Target.position)) > snapDist)
                {
                    transform.RotateAround(Centre, CrossProd, currentSpeed * Time.deltaTime);
                }
                else
                {
                    LifeDisplay.Instance.ChangeLife(-ennemiDamage);
                    Explode();
                }
            }
            else if(front)
            {
                transform.RotateAround(Centre, randDir, currentSpeed * Time.deltaTime);
            }
            else if(tick)
            {
                if(tickOn)
                {
                    transform.RotateAround(Centre, randDir, currentSpeed * Time.deltaTime);
                }
            }
            else if (blackHole && !blackHoleStart)
            {
                blackHoleStart = true;
                StartCoroutine(BlackHoleTimer());
            }
            else if(rander)
            {
                if(tickOn)
                {
                    transform.RotateAround(Centre, randDir, currentSpeed * Time.deltaTime);
                }
            }
        }
    }

    IEnumerator BlackHoleTimer()
    {
        // One random prefab index decides both the blink material and the type of enemy spawned.
        int rand = UnityEngine.Random.Range(0, ennemysPrefabs.Count);
        int randS = UnityEngine.Random.Range(0, SpawnEnnemi.Instance.level);
        yield return new WaitForSeconds(blackHoleTime - 5);
        for (int i = 0; i < 5; i++)
        {
            gameObject.GetComponent<Renderer>().material = white;
            yield return new WaitForSeconds(0.3f);
            gameObject.GetComponent<Renderer>().material = ennemysPrefabs[rand].GetComponent<Renderer>().sharedMaterial;
            yield return new WaitForSeconds(0.7f);
        }
        for (int i = 0; i < nbEntiteBlackSpawn + randS; i++)
        {
            yield return new WaitForSeconds(0.4f);
            // Index 5 is replaced by 6 for the spawned enemies, while the blink still used index
            // 5's material.
            if(rand == 5)
            {
                rand = 6;
            }
            // Releases one enemy every 0.4 s at the black hole's position.
            EnemyPoolList.Instance.SpawnEnemy(rand, transform.position);
        }
        Explode();
        gameObject.SetActive(false);
    }

    IEnumerator TickTimer()
    {
        // The timer runs until the object is disabled. Each tickTime it toggles movement, and for
        // rander enemies it also picks a new direction.
        while (true)
        {
            yield return new WaitForSeconds(tickTime);
            // tickOn is not reset in OnEnable, so a reused enemy keeps the phase it had when it
            // was deactivated.
            tickOn = !tickOn;
            if(rander)
            {
                randDir = new Vector3(UnityEngine.Random.Range(-360, 360), UnityEngine.Random.Range(-360, 360), UnityEngine.Random.Range(-360, 360));
            }
        }
    }
    #endregion
}
