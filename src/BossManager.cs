/*
 * Runs a boss that stays on the surface of the Sphere-tagged object, orbits it, and while orbiting
 * repeatedly picks pieces from usableEntities to warn, spawn enemy waves, flash and drop
 * meteorites. Start clamps bossLevel to 0..3 and derives everything from it: the active level
 * objects, the number of pieces and their health. Pieces report their death through
 * CkeckIfEntityRest. When none are left, the spawn loop stops and BossExplode records the kill in
 * PlayerPrefs, plays the explosion, and then either flies the boss away or destroys it.
 * ChangeSpeed runs the whole time, rerolling the pieces' orbit speed and the boss's own orbit
 * axis.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class BossManager : MonoBehaviour
{
    public List<GameObject> entities = new List<GameObject>();
    public float speed;
    /// <summary>
    /// Orbiting starts once the distance to the sphere centre falls below 10 plus this value.
    /// </summary>
    public float sphereSnap;
    public int bossLevel = 0;
    
    public GameObject levelZero;
    public GameObject levelOne;
    public GameObject levelTwo;
    public GameObject levelThree;

    private int maxSpawn;
    /// <summary>
    /// Holds the live pieces the spawn loop may pick from. Start fills it from the first maxSpawn
    /// entries of entities, and each piece removes itself when it dies.
    /// </summary>
    public List<GameObject> usableEntities = new List<GameObject>();
    private Vector3 newLocation;
    private GameObject sphere;
    private Vector3 randDir;
    /// <summary>
    /// True while the boss is within snap range and not killed. StartingSpawn runs a cycle only
    /// while this is true.
    /// </summary>
    public bool onSphere;
    /// <summary>
    /// Set once the last piece dies. It keeps onSphere false, which stops orbiting and prevents any
    /// new spawn cycle.
    /// </summary>
    private bool killed;
    /// <summary>
    /// Set at the end of BossExplode for levels 0 to 2. It switches Update from hugging the sphere
    /// to flying away until the boss is destroyed.
    /// </summary>
    private bool goHome;
    private Vector3 pos;

    public float entitySpeed = 0.5f;

    public List<Material> EnemyMaterials = new List<Material>();

    public List<Material> tmpMaterials = new List<Material>();

    public GameObject particulInObj;
    public GameObject particulOutObj;

    public Material black;
    public Material purple;
    public Material white;

    public GameObject diamond;

    // Start is called before the first frame update
    public void Start()
    {
        levelOne.SetActive(false);
        levelZero.SetActive(false);
        levelTwo.SetActive(false);
        levelThree.SetActive(false);
        // Clamping comes first because only the four level branches assign maxSpawn. Levels are
        // cumulative, so level 2 turns on the level 0, 1 and 2 objects.
        if (bossLevel < 0)
        {
            bossLevel = 0;
        }
        if (bossLevel > 3)
        {
            bossLevel = 3;
        }
        if (bossLevel == 0)
        {
            levelZero.SetActive(true);

            // Pieces grow by four per level (4, 8, 12, 16), so entities must hold at least 16
            // objects for level 3.
            maxSpawn = 4;
            particulInObj.GetComponent<ParticleSystem>().startSize = 0.1f;
            for (int i = 0; i < maxSpawn; i++)
            {
                usableEntities.Add(entities[i]);
            }
        }
        if (bossLevel == 1)
        {
            levelOne.SetActive(true);
            levelZero.SetActive(true);

            maxSpawn = 8;

            particulInObj.GetComponent<ParticleSystem>().startSize = 0.15f;

            for (int i = 0; i < maxSpawn; i++)
            {
                usableEntities.Add(entities[i]);
            }
        }
        if (bossLevel == 2)
        {
            levelOne.SetActive(true);
            levelZero.SetActive(true);
            levelTwo.SetActive(true);

            maxSpawn = 12;

            particulInObj.GetComponent<ParticleSystem>().startSize = 0.2f;

            for (int i = 0; i < maxSpawn; i++)
            {
                usableEntities.Add(entities[i]);
            }
        }
        if (bossLevel == 3)
        {
            levelOne.SetActive(true);
            levelZero.SetActive(true);
            levelTwo.SetActive(true);
            levelThree.SetActive(true);

            maxSpawn = 16;

            particulInObj.GetComponent<ParticleSystem>().startSize = 0.3f;

            for (int i = 0; i < maxSpawn; i++)
            {
                usableEntities.Add(entities[i]);
            }
        }
        // Sets piece health, replacing the 200 default in BossEntityManager: 100, 150, 200 or 300
        // for levels 0 to 3.
        for (int i = 0; i < maxSpawn; i++)
        {
            if (bossLevel == 0)
            {
                entities[i].GetComponent<BossEntityManager>().life = 100;
                entities[i].GetComponent<BossEntityManager>().startLife = 100;
            }
            if (bossLevel == 1)
            {
                entities[i].GetComponent<BossEntityManager>().life = 150;
                entities[i].GetComponent<BossEntityManager>().startLife = 150;
            }
            if (bossLevel == 2)
            {
                entities[i].GetComponent<BossEntityManager>().life = 200;
                entities[i].GetComponent<BossEntityManager>().startLife = 200;
            }
            if (bossLevel == 3)
            {
                entities[i].GetComponent<BossEntityManager>().life = 300;
                entities[i].GetComponent<BossEntityManager>().startLife = 300;
            }
        }

        sphere = GameObject.FindGameObjectWithTag("Sphere");

        // Random.Range with int arguments excludes the maximum, so each axis component is a whole
        // number from -360 to 359.
        randDir = new Vector3(Random.Range(-360, 360), Random.Range(-360, 360), Random.Range(-360, 360));

        StartCoroutine(ChangeSpeed());

        // The handle is kept so CkeckIfEntityRest can stop this loop when the last piece dies.
        spawning = StartCoroutine(StartingSpawn());
    }
    public float blackOutTime = 30f;
    // Update is called once per frame
    void Update()
    {
        if (!goHome)
        {
            newLocation = gameObject.transform.position;
            // Only the sphere's x scale is read to get the radius.
            float radius = sphere.transform.localScale.x / 2;
            Vector3 origin = sphere.transform.position;
            float distance = Vector3.Distance(newLocation, origin);

            var newDirection = newLocation - origin;
            // Rescales the offset from the centre to the radius. With radius 10 and the boss 15
            // units away, the offset is multiplied by 10/15, so the target lands on the surface;
            // the Lerp then covers only part of that distance each frame, easing the boss onto it.
            newDirection *= radius / distance;
            newLocation = origin + newDirection;

            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, newLocation, Time.deltaTime);
        }
        else
        {
            pos = gameObject.transform.localPosition;
            // GetComponentInChildren searches this object first, so the boss moves backwards along
            // its own forward axis at half speed.
            pos -= GetComponentInChildren<Transform>().forward * Time.deltaTime * (speed/2);
            gameObject.transform.localPosition = pos;
        }

        if (goHome)
        {
            // The departing boss is removed once it is 50 units from the sphere centre.
            if(Vector3.Distance(transform.position, sphere.transform.position) > 50)
            {
                Destroy(gameObject);
            }
        }

        // The orbit speed is in degrees per second around randDir, which ChangeSpeed rerolls.
        if (Vector3.Distance(sphere.transform.position, gameObject.transform.position) - 10 < sphereSnap && !killed)
        {
            onSphere = true;
            transform.RotateAround(sphere.transform.position, randDir, speed * Time.deltaTime);
        }
        else
        {
            onSphere = false;
        }
    }
    IEnumerator BossExplode()
    {
        // BossLevelKill stores the highest level cleared, counting from 1. unlockDebug is shown
        // only when this kill raises that value, and it is hidden again when the explosion ends.
        if ((bossLevel + 1) > PlayerPrefs.GetInt("BossLevelKill"))
        {
            PlayerPrefs.SetInt("BossLevelKill", bossLevel + 1);
            UseUpgrade.Instance.unlockDebug.SetActive(true);
        }

        if (bossLevel == 0)
        {
            PlayerPrefs.SetInt("Boss1Kill", PlayerPrefs.GetInt("Boss1Kill") + 1);
        }
        if (bossLevel == 1)
        {
            PlayerPrefs.SetInt("Boss2Kill", PlayerPrefs.GetInt("Boss2Kill") + 1);
        }
        if (bossLevel == 2)
        {
            PlayerPrefs.SetInt("Boss3Kill", PlayerPrefs.GetInt("Boss3Kill") + 1);
        }
        if (bossLevel == 3)
        {
            PlayerPrefs.SetInt("Boss4Kill", PlayerPrefs.GetInt("Boss4Kill") + 1);
        }
        if (SpawnEnnemi.Instance.currentGamemode == 0)
        {
            PlayerPrefs.SetInt("BossGamemode", PlayerPrefs.GetInt("BossGamemode") + 1);
            MissionModeDisplay.Instance.ActiveBossMission();
        }

        gameObject.GetComponent<Renderer>().material = purple;
        // Diamonds scale with level as (bossLevel + 1) * 5, for example 15 at level 2, each placed
        // at a random point within one unit.
        for (int i = 0; i < (bossLevel + 1) * 5; i++)
        {
            Instantiate(diamond, transform.position + Random.insideUnitSphere, Quaternion.identity);
        }

        int j = 0;

        if (ActiveVibrations.Instance.vibrate)
        {
            Vibration.Vibrate(500);
        }
        // Levels 0 to 2 run 50 bursts of 0.05 to 0.1 s each (about 2.5 to 5 s) with a kill sound
        // every third burst, then fly away. Level 3 runs 150 faster bursts and is destroyed in
        // place.
        if (bossLevel != 3)
        {
            while (j < 50)
            {
                j++;
                float rand = Random.Range(0.05f, 0.1f);
                var randPos = Random.insideUnitSphere + gameObject.transform.position;
                if (ActiveExplosions.Instance.explode)
                {
                    ExplosionSpawnerPool.Instance.SpawnExplosion(randPos, purple);
                }
                if (j % 3 == 0)
                {
                    SoundManager.Instance.PlayKillSound();
                }

                yield return new WaitForSeconds(rand);
            }
            UseUpgrade.Instance.unlockDebug.SetActive(false);
            goHome = true;
        }
        else
        {
            while (j < 150)
            {
                j++;
                float rand = Random.Range(0.01f, 0.1f);
                var randPos = Random.insideUnitSphere + gameObject.transform.position;
                if (ActiveExplosions.Instance.explode)
                {
                    ExplosionSpawnerPool.Instance.SpawnExplosion(randPos, purple);
                }
                if (j % 3 == 0)
                {
                    SoundManager.Instance.PlayKillSound();
                }

                yield return new WaitForSeconds(rand);
            }
            UseUpgrade.Instance.unlockDebug.SetActive(false);
            Destroy(gameObject);
        }
    }
    public void CkeckIfEntityRest()
    {
        // Called by a piece after it removes itself. Only an empty list ends the fight, so a call
        // made while pieces remain does nothing.
        if (usableEntities.Count <= 0)
        {
            killed = true;
            StopCoroutine(spawning);
            StartCoroutine(BossExplode());
        }
    }
    Coroutine spawning;
    IEnumerator StartingSpawn()
    {
        while (true)
        {
            if (onSphere)
            {
                // -1 marks an unused slot. The boss uses one more piece than its level number, so
                // level 0 fills only randSpawn0 and level 3 fills all four.
                int randSpawn0 = -1, randSpawn1 = -1, randSpawn2 = -1, randSpawn3 = -1;

                if (usableEntities.Count >= 1)
                {
                    randSpawn0 = Random.Range(0, usableEntities.Count);
                }

                if (bossLevel >= 1 && usableEntities.Count >= 2)
                {
                    // Rerolls until the index differs from those already picked. The count checks
                    // make sure enough distinct pieces exist for each loop to finish.
                    while (randSpawn0 == randSpawn1 || randSpawn1 == -1)
                    {
                        randSpawn1 = Random.Range(0, usableEntities.Count);
                    }
                }

                if (bossLevel >= 2 && usableEntities.Count >= 3)
                {
                    while (randSpawn0 == randSpawn2 || randSpawn1 == randSpawn2 || randSpawn2 == -1)
                    {
                        randSpawn2 = Random.Range(0, usableEntities.Count);
                    }
                }

                if (bossLevel >= 3 && usableEntities.Count >= 4)
                {
                    while (randSpawn0 == randSpawn3 || randSpawn1 == randSpawn3 || randSpawn2 == randSpawn3 || randSpawn3 == -1)
                    {
                        randSpawn3 = Random.Range(0, usableEntities.Count);
                    }
                }

                // Sets the wave size to a value from (L+1)*10 up to but not including (L+2)*10,
                // for example 20 to 29 enemies per piece at level 1.
                int randNb = Random.Range((bossLevel + 1) * 10, (bossLevel + 2) * 10);

                // The four fixed slots match the four indices; null slots are skipped below.
                var tmp = new List<BossEntityManager>();

                for (int v = 0; v < 4; v++)
                {
                    tmp.Add(null);
                }

                if (randSpawn0 != -1)
                    tmp[0] = usableEntities[randSpawn0].GetComponent<BossEntityManager>();
                if (randSpawn1 != -1)
                    tmp[1] = usableEntities[randSpawn1].GetComponent<BossEntityManager>();
                if (randSpawn2 != -1)
                    tmp[2] = usableEntities[randSpawn2].GetComponent<BossEntityManager>();
                if (randSpawn3 != -1)
                    tmp[3] = usableEntities[randSpawn3].GetComponent<BossEntityManager>();

                // Warning phase: five one-second beats in which each chosen piece flashes white
                // and gets an explosion effect.
                for (int k = 0; k < 5; k++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        // Unity's == treats destroyed objects as null, so a piece killed during
                        // the cycle is skipped. StartBlinkWhite and StartSpawning also do nothing
                        // once life is zero.
                        if (tmp[j] != null)
                        {
                            tmp[j].StartBlinkWhite(0.5f);
                            if (ActiveExplosions.Instance.explode)
                            {
                                ExplosionSpawnerPool.Instance.SpawnExplosion(tmp[j].gameObject.transform.position, black);
                            }
                        }
                    }
                    yield return new WaitForSeconds(1);
                }

                for (int j = 0; j < 4; j++)
                {
                    if (tmp[j] != null)
                    {
                        tmp[j].StartSpawning(randNb);
                    }
                }

                // Waits as long as the waves last, since each piece spawns one enemy per second.
                yield return new WaitForSeconds(randNb);


                // The boss then flashes white and purple five times, which takes five seconds.
                for (int k = 0; k < 5; k++)
                {
                    gameObject.GetComponent<Renderer>().material = white;
                    yield return new WaitForSeconds(0.5f);
                    gameObject.GetComponent<Renderer>().material = purple;
                    yield return new WaitForSeconds(0.5f);
                }

                for (int j = 0; j < (bossLevel + 1) * 5; j++)
                {
                    yield return new WaitForSeconds(0.5f);
                    // Runs (L+1)*5 half-second steps and drops meteorites on every (L+1)th step,
                    // which gives five drops at every level. At level 2, steps 0, 3, 6, 9 and 12
                    // each call SpawnMeteorite with 3.
                    if (j % (bossLevel + 1) == 0)
                    {
                        SpawnEnnemi.Instance.SpawnMeteorite(bossLevel + 1);
                    }
                }
            }
            else
            {
                yield return new WaitForSeconds(3);
            }
        }
    }
    IEnumerator ChangeSpeed()
    {
        while (true)
        {
            // The int arguments make rand a whole number from 0 to 9, so each half wait lasts 0 to
            // 4.5 seconds.
            float rand = Random.Range(0, 10);
            yield return new WaitForSeconds(rand/2);
            entitySpeed = Random.Range(-3.0f, 3.0f);
            yield return new WaitForSeconds(rand/2);
            entitySpeed = Random.Range(-3.0f, 3.0f);

            randDir = new Vector3(Random.Range(-360, 360), Random.Range(-360, 360), Random.Range(-360, 360));
        }
    }
}
