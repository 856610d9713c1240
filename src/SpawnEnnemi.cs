/*
 * Spawns enemies, bosses and pickups around this object for four modes, picked by the
 * CurrentGamemode value in PlayerPrefs: regular levelled waves with bosses at intervals, Rush
 * diamonds, back-to-back Boss fights, and Mass waves. Start reads the mode once, starts the
 * matching coroutine and resets the key to 0. Enemies come from EnemyPoolList and are placed on or
 * around a sphere sized from this object's x scale. Mass enemies are parented under
 * parentMassWave, so the wave loop can wait until that object has no children left. The shared
 * level field drives which enemies appear, how many spawn and the on-screen level text, and best
 * scores are written back to PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnEnnemi : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake is kept; any later one destroys its own GameObject in Awake.
    /// </summary>
    private static SpawnEnnemi _instance;

    public static SpawnEnnemi Instance { get { return _instance; } }

    public List<GameObject> ennemys = new List<GameObject>();
    public int difficulty;

    [HideInInspector]
    public int level = 1;

    public GameObject bossObj;
    /// <summary>
    /// Number of regular-mode levels between bosses; it starts at 10 and is re-rolled by
    /// RandomSpawnBossWave after each boss.
    /// </summary>
    private int bossSpawnWave;

    GameObject ennemy;
    public float timeSpawning;

    Vector3 spawnPosition;
    Transform playerShip;

    public float distFromPlayer;

    public bool fromSpace;
    public float distFromSpace;

    public float timeRemoveLevelTen;
    public float minTime;

    public bool isTuto;
    public float tutoTimeWait;
    public GameObject buttonTuto;
    bool endLevel;

    public List<Material> ennemysMaterial = new List<Material>();
    public List<Material> tmpMaterial = new List<Material>();

    public GameObject pauseButton;
    public GameObject bombButton;
    public GameObject rPad;
    public GameObject lPad;

    public GameObject bossApproach;

    public Text levelTxt;
    public Text levelTitle;

    int startingLevel;
    /// <summary>
    /// Passed to each new boss as its level; both boss loops raise it by one after a kill and cap
    /// it at 4.
    /// </summary>
    int currentbossLevel;

    public GameObject opening;
    public GameObject openingOk;

    public GameObject rushModeTuto;
    public GameObject rushDiamond;
    public Material whiteMat;
    public int nbYellowKill;

    /// <summary>
    /// Set by Start to 1, 2 or 3 for Rush, Boss and Mass; it stays 0 in regular mode.
    /// </summary>
    public int currentGamemode;
    public int rushDiamondInstancied;
    public GameObject yellowBonus;
    public GameObject greenBonus;
    public GameObject redBonus;
    public GameObject pinkBonus;
    bool activeBonusOnRush;
    public GameObject activeRushBonusButton;

    public GameObject massMode;
    public List<Transform> spawnersMass = new List<Transform>();
    public GameObject parentMassWave;
    GameObject currentParentMassWave;

    public int nbRedKill;

    public GameObject comboObj;

    public GameObject chargeButton;

    public GameObject plusFiveAmmoTxt;

    public GameObject speedShotButton;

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
        // Mode 0 is the regular game; the mode menu writes 1, 2 or 3 for the other modes.
        if (PlayerPrefs.GetInt("CurrentGamemode") == 0)
        {
            nbYellowKill = 0;

            // Seeding 10 before the re-roll makes the first gap 10 + rand, so the first boss comes
            // after 9 to 12 levels.
            bossSpawnWave = 10;
            RandomSpawnBossWave();

            level = 1;

            // Copies each color from tmpMaterial into the ennemysMaterial entry at the same index,
            // so tmpMaterial needs at least as many entries.
            for (int i = 0; i < ennemysMaterial.Count; i++)
            {
                ennemysMaterial[i].color = tmpMaterial[i].color;
            }

            playerShip = GameObject.FindGameObjectWithTag("Player").transform;

            if (!PlayerPrefs.HasKey("FirstPlay"))
            {
                PlayerPrefs.SetInt("FirstPlay", 0);
            }

            //LEVEL SELECT
            startingLevel = PlayerPrefs.GetInt("LevelSelect");
            // A chosen starting level is used once, since LevelSelect is reset to 0. The boss
            // level is that level divided by ten in integer math, so level 25 gives boss level 2.
            if (startingLevel > 0)
            {
                PlayerPrefs.SetInt("LevelSelect", 0);
                currentbossLevel = startingLevel / 10;
                level = startingLevel;
                bombButton.SetActive(true);
                pauseButton.SetActive(true);
                rPad.SetActive(true);
                lPad.SetActive(true);
                StartCoroutine(Spawning());
            }
            else
            {
                //REGULAR MODE
                if (PlayerPrefs.GetInt("FirstPlay") == 0)
                {
                    // On the very first run the opening panel is shown and no spawning starts
                    // here; that is left to StartTutoCo or SpawningStart.
                    PlayerPrefs.SetInt("FirstPlay", 1);
                    isTuto = true;
                    opening.SetActive(true);
                    openingOk.SetActive(true);
                    bombButton.SetActive(true);
                    pauseButton.SetActive(false);
                    rPad.SetActive(true);
                    lPad.SetActive(true);
                }
                else
                {
                    isTuto = false;
                    StartCoroutine(StartTuto());
                }
            }
        }
        //RUSH MODE
        else if (PlayerPrefs.GetInt("CurrentGamemode") == 1)
        {
            PlayerPrefs.SetInt("RushGames", PlayerPrefs.GetInt("RushGames") + 1);
            currentGamemode = 1;
            rushDiamondInstancied = -1;
            StartCoroutine(StartRushMode());
        }
        else if (PlayerPrefs.GetInt("CurrentGamemode") == 2)
        {
            PlayerPrefs.SetInt("BossGames", PlayerPrefs.GetInt("BossGames") + 1);
            currentGamemode = 2;
            StartCoroutine(BossGamemode());
        }
        else if(PlayerPrefs.GetInt("CurrentGamemode") == 3)
        {
            PlayerPrefs.SetInt("MassGames", PlayerPrefs.GetInt("MassGames") + 1);
            currentGamemode = 3;

            chargeButton.SetActive(true);
            speedShotButton.SetActive(true);
            massMode.SetActive(true);
            comboObj.SetActive(false);

            StartCoroutine(StartMassMode());

        }

        // After the reset, a later load runs regular mode unless the menu writes a mode again.
        PlayerPrefs.SetInt("CurrentGamemode", 0);
    }

    IEnumerator StartMassMode()
    {
        // The condition i < i + 1 holds for every i below int.MaxValue, so each pass is one more
        // wave, with level equal to i.
        for (int i = 1; i < i + 1; i ++)
        {
            level = i;

            if(level > PlayerPrefs.GetInt("MassScore"))
            {
                PlayerPrefs.SetInt("MassScore", level);
            }

            levelTxt.text = "" + level;

            // From the second wave on, the plus-five text is shown for 3 s by ActiveAmmoDebug.
            if(i != 1)
            {
                StartCoroutine(ActiveAmmoDebug());
            }

            int waveType = 0;
            // Type 1 drops all enemies at one spawner almost at once, type 2 picks a new spawner
            // for each enemy with 0.2 s between them, and type 3 uses one spawner with 0.3 s
            // between them. randSpawner runs from 0 to 5, so spawnersMass needs at least six
            // entries.
            waveType = UnityEngine.Random.Range(1, 4);

            int randSpawner = UnityEngine.Random.Range(0, 6);

            // Levels 1 and 2 spawn pool index 6, one and then two of it. From level 3 on, index 0
            // is used and the count is (level - 2) × (level / 5 rounded down + 1), so level 7
            // gives 5 × 2 = 10 and level 10 gives 8 × 3 = 24.
            int enemyIndex = 6;
            int nbEnemySpawned = level;
            if(level > 2)
            {
                enemyIndex = 0;
                nbEnemySpawned -= 2;
                nbEnemySpawned *= Mathf.FloorToInt(level / 5.0f) + 1;
            }

            if (waveType == 1)
            {
                for (int j = 0; j < nbEnemySpawned; j++)
                {
                    SpawnOneTypeEnnemyAtPos(enemyIndex, 1, spawnersMass[randSpawner].position);
                    yield return new WaitForSeconds(0.001f);
                }
            }
            else if(waveType == 2)
            {
                for (int j = 0; j < nbEnemySpawned; j++)
                {
                    randSpawner = UnityEngine.Random.Range(0, 6);
                    SpawnOneTypeEnnemyAtPos(enemyIndex, 1, spawnersMass[randSpawner].position);
                    yield return new WaitForSeconds(0.2f);
                }
            }
            else
            {
                for (int j = 0; j < nbEnemySpawned; j++)
                {
                    SpawnOneTypeEnnemyAtPos(enemyIndex, 1, spawnersMass[randSpawner].position);
                    yield return new WaitForSeconds(0.3f);
                }
            }

            print("" + parentMassWave.transform.childCount);

            // Polls the wave parent: t counts 0 to 9 in 0.2 s realtime steps, and at 9 it either
            // ends the wave when no children remain or starts over. Emptiness is therefore checked
            // about every 1.8 s, whatever the time scale.
            for(int t = 0; t < 10; t ++)
            {
                if(t == 9)
                {
                    if(parentMassWave.transform.childCount == 0)
                    {
                        print("X" + parentMassWave.transform.childCount);
                        break;
                    }
                    else
                    {
                        t = 0;
                    }
                }

                yield return new WaitForSecondsRealtime(0.2f);
            }
        }
    }

    IEnumerator ActiveAmmoDebug()
    {
        plusFiveAmmoTxt.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        plusFiveAmmoTxt.SetActive(false);
    }

    IEnumerator StartRushMode()
    {
        // The first call raises level by one and takes the diamond count from -1 to 0.
        InstantiateRushDiamond();
        rushModeTuto.SetActive(true);
        activeRushBonusButton.SetActive(true);

        yield return new WaitForSeconds(5.0f);

        rushModeTuto.SetActive(false);
        activeRushBonusButton.SetActive(false);
    }

    public void SetRushBonusOn()
    {
        // Nothing in this class clears the flag, so bonuses stay on for the rest of the scene.
        activeBonusOnRush = true;
    }

    public void InstantiateRushDiamond()
    {
        // Each diamond raises both the count and the shown level. The count is the Rush score: it
        // is saved under RushScoreBonus when bonuses are on and under RushScore otherwise, so the
        // two records stay apart.
        rushDiamondInstancied ++;
        level++;
        levelTxt.text = "" + level;

        if (activeBonusOnRush)
        {
            if (rushDiamondInstancied > PlayerPrefs.GetInt("RushScoreBonus"))
            {
                PlayerPrefs.SetInt("RushScoreBonus", rushDiamondInstancied);
            }
        }
        else
        {
            if (rushDiamondInstancied > PlayerPrefs.GetInt("RushScore"))
            {
                PlayerPrefs.SetInt("RushScore", rushDiamondInstancied);
            }
        }



        // The diamond appears at a random point 0.5 outside a sphere centred on this object, whose
        // radius is half of this object's x scale.
        Vector3 spawnDiamondPos = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2 + 0.5f) + this.gameObject.transform.position;
        ExplosionSpawnerPool.Instance.SpawnExplosion(spawnDiamondPos, whiteMat);
        Instantiate(rushDiamond, spawnDiamondPos, UnityEngine.Random.rotation);

        // With bonuses on, fixed counts add one pickup: yellow at 10, 40 and 100, green at 30 and
        // 60, pink at 50 and 90, red at 70 and 80.
        if (activeBonusOnRush)
        {
            if (rushDiamondInstancied == 40)
            {
                SoundManager.Instance.PlayTimeBonusSound();
                spawnDiamondPos = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2 + 0.5f) + this.gameObject.transform.position;
                Instantiate(yellowBonus, spawnDiamondPos, UnityEngine.Random.rotation);
            }
            else if (rushDiamondInstancied == 10)
            {
                SoundManager.Instance.PlayTimeBonusSound();
                spawnDiamondPos = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2 + 0.5f) + this.gameObject.transform.position;
                Instantiate(yellowBonus, spawnDiamondPos, UnityEngine.Random.rotation);
            }
            else if (rushDiamondInstancied == 100)
            {
                SoundManager.Instance.PlayTimeBonusSound();
                spawnDiamondPos = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2 + 0.5f) + this.gameObject.transform.position;
                Instantiate(yellowBonus, spawnDiamondPos, UnityEngine.Random.rotation);
            }
            else if (rushDiamondInstancied == 50)
            {
                SoundManager.Instance.PlayTimeBonusSound();
                spawnDiamondPos = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2 + 0.5f) + this.gameObject.transform.position;
                Instantiate(pinkBonus, spawnDiamondPos, UnityEngine.Random.rotation);
            }
            else if (rushDiamondInstancied == 70)
            {
                SoundManager.Instance.PlayTimeBonusSound();
                spawnDiamondPos = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2 + 0.5f) + this.gameObject.transform.position;
                Instantiate(redBonus, spawnDiamondPos, UnityEngine.Random.rotation);
            }
            else if (rushDiamondInstancied == 90)
            {
                SoundManager.Instance.PlayTimeBonusSound();
                spawnDiamondPos = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2 + 0.5f) + this.gameObject.transform.position;
                Instantiate(pinkBonus, spawnDiamondPos, UnityEngine.Random.rotation);
            }
            else if(rushDiamondInstancied == 80)
            {
                SoundManager.Instance.PlayTimeBonusSound();
                spawnDiamondPos = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2 + 0.5f) + this.gameObject.transform.position;
                Instantiate(redBonus, spawnDiamondPos, UnityEngine.Random.rotation);
            }
            else if (rushDiamondInstancied == 30)
            {
                SoundManager.Instance.PlayTimeBonusSound();
                spawnDiamondPos = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2 + 0.5f) + this.gameObject.transform.position;
                Instantiate(greenBonus, spawnDiamondPos, UnityEngine.Random.rotation);
            }
            else if (rushDiamondInstancied == 60)
            {
                SoundManager.Instance.PlayTimeBonusSound();
                spawnDiamondPos = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2 + 0.5f) + this.gameObject.transform.position;
                Instantiate(greenBonus, spawnDiamondPos, UnityEngine.Random.rotation);
            }
            else if(rushDiamondInstancied % 10 == 0 && rushDiamondInstancied > 100)
            {
                spawnDiamondPos = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2 + 0.5f) + this.gameObject.transform.position;
                int typeBonus = UnityEngine.Random.Range(0, 5);
                if (typeBonus == 0)
                {
                    Instantiate(yellowBonus, spawnDiamondPos, UnityEngine.Random.rotation);
                }
                else if(typeBonus == 1)
                {
                    Instantiate(pinkBonus, spawnDiamondPos, UnityEngine.Random.rotation);
                }
                else if(typeBonus == 2)
                {
                    Instantiate(redBonus, spawnDiamondPos, UnityEngine.Random.rotation);
                }
                else if(typeBonus == 3)
                {
                    Instantiate(greenBonus, spawnDiamondPos, UnityEngine.Random.rotation);
                }
                else
                {

                }

                if(typeBonus <= 3 && typeBonus >= 0)
                {
                    SoundManager.Instance.PlayTimeBonusSound();
                }
            }
        }
    }

    public IEnumerator BossGamemode()
    {
        while (true)
        {
            // The warning flashes while this coroutine waits timeSpawning, so the boss can arrive
            // before the 6 s of flashing ends.
            StartCoroutine(bossOnApproach());
            yield return new WaitForSeconds(timeSpawning);
            GameObject currentBoss = Instantiate(bossObj, new Vector3(0, 0, -10000), Quaternion.identity);
            currentBoss.transform.parent = EnemyPoolList.Instance.gameObject.transform;

            currentBoss.GetComponent<BossManager>().bossLevel = currentbossLevel;

            // Polls in 1 s realtime steps, so the boss is checked about every 9 s; == null turns
            // true once Unity has destroyed it. After a kill, level rises and BossScore keeps the
            // larger of its old value and currentbossLevel + 1. Each next boss is then one level
            // higher, up to 4.
            for (int t = 0; t < 10; t ++)
            {
                if (t == 9)
                {
                    if (currentBoss == null)
                    {
                        level ++;
                        levelTxt.text = "" + level;
                        if(PlayerPrefs.GetInt("BossScore") < currentbossLevel + 1)
                        {
                            PlayerPrefs.SetInt("BossScore", currentbossLevel + 1);
                        }
                        currentbossLevel++;
                        if (currentbossLevel > 4)
                        {
                            currentbossLevel = 4;
                        }
                        break;
                    }
                    else
                    {
                        t = 0;
                    }
                }
                yield return new WaitForSecondsRealtime(1.0f);
            }
        }

    }

    //TUTORIAL
    public void SetTutoTrue()
    {
        isTuto = true;
    }

    public void StartTutoCo()
    {
        StartCoroutine(StartTuto());
    }

    /// <summary>
    /// Shows the controls and waits tutoTimeWait. Spawning starts only if isTuto is still false, so
    /// calling SetTutoTrue during the wait keeps it from starting.
    /// </summary>
    IEnumerator StartTuto()
    {
        bombButton.SetActive(true);
        pauseButton.SetActive(true);
        rPad.SetActive(true);
        lPad.SetActive(true);
        buttonTuto.SetActive(true);
        yield return new WaitForSeconds(tutoTimeWait);

        if (!isTuto)
        {
            buttonTuto.SetActive(false);

            StartCoroutine(Spawning());
        }
    }


    public void SpawningStart()
    {
        // Sets lives and bombs to 3 before starting the regular wave loop.
        LifeDisplay.Instance.ChangeLife(3);
        Bomb.Instance.SetBombAmount(3);
        StartCoroutine(Spawning());
    }

    IEnumerator Spawning()
    {
        int bossSpawn = 0;
        int idM = EnemyPoolList.Instance.indexMeteorite;
        int idBH = EnemyPoolList.Instance.indexBlackHole;
        int idFF = EnemyPoolList.Instance.indexFastFollower;
        int idF = EnemyPoolList.Instance.indexFollower;
        int idR = EnemyPoolList.Instance.indexRand;
        // Regular-mode loop: i counts spawns within the current level and is reset when a level
        // ends, so the loop keeps going level after level.
        for (int i = 0; i < i + 1; i++)
        {
            levelTxt.text = "" + level;
            levelTxt.color = Color.white;
            levelTitle.color = Color.white;

            int rand = UnityEngine.Random.Range(0, ennemys.Count);

            // Early levels reroll until an allowed type comes up. Up to level 3, meteorite, black
            // hole, fast follower, follower and indexRand are all excluded. Levels 4 to 5 let
            // indexRand in, 6 to 7 add the follower, 8 adds the fast follower, and 9 to 11 add the
            // meteorite; black holes appear only above level 11. ennemys must hold an allowed
            // index, or the reroll never ends.
            if (level <= 11)
            {
                if (level <= 3)
                {
                    while (rand == idM || rand == idBH || rand == idFF || rand == idF || rand == idR)
                    {
                        rand = UnityEngine.Random.Range(0, ennemys.Count);
                    }
                }
                else if (level <= 5)
                {
                    while (rand == idM || rand == idBH || rand == idFF || rand == idF)
                    {
                        rand = UnityEngine.Random.Range(0, ennemys.Count);
                    }
                }
                else if(level <= 7)
                {
                    while (rand == idM || rand == idBH || rand == idFF)
                    {
                        rand = UnityEngine.Random.Range(0, ennemys.Count);
                    }
                }
                else if(level <= 8)
                {
                    while(rand == idM || rand == idBH)
                    {
                        rand = UnityEngine.Random.Range(0, ennemys.Count);
                    }
                }
                else if(level <= 11)
                {
                    while (rand == idBH)
                    {
                        rand = UnityEngine.Random.Range(0, ennemys.Count);
                    }
                }
            }

            // Black holes always spawn singly. For other types the group size uses integer
            // division: with level 9 and difficulty 2, (9 + 1) / 2 = 5 and Random.Range returns 1
            // to 4; with level 1 and difficulty 2 the bound is 1, so the size is 1.
            int randS = 1;
            if (rand != EnemyPoolList.Instance.indexBlackHole)
            {
                randS = UnityEngine.Random.Range(1, Mathf.FloorToInt((level + 1) / difficulty));
            }

            if (rand == EnemyPoolList.Instance.indexMeteorite)
            {
                SpawnMeteorite();
            }
            else
            {

                // A level reached from the one before starts with i at 1, so on levels 3 and 5 the
                // first spawn of the level carries a bonus.
                if (level == 3 || level == 5)
                {
                    if (i == 1)
                    {
                        SpawnEnemyWithBonus(rand);
                    }
                    else
                    {
                        SpawnOneTypeEnnemy(rand, randS);
                    }
                }
                else
                {
                    SpawnOneTypeEnnemy(rand, randS);
                }
            }


            yield return new WaitForSeconds(timeSpawning);

            // A level ends once i reaches 9 + level. The starting level runs from i 0 and makes 10
            // + level regular spawns; each later level makes 9 + level.
            if (i >= 9 + level)
            {
                levelTitle.color = Color.red;
                levelTxt.color = Color.red;
                // The closing burst repeats the last enemy type 9 + randR times, 0.7 s apart.
                // randR runs from 1 to 3 × level - 1, so level 2 gives 10 to 14 spawns.
                int randR = UnityEngine.Random.Range(1, level * 3);

                // Up to level 20 a black-hole burst is swapped for small followers; above that,
                // the black-hole burst stops after five spawns.
                if (level <= 20 && rand == idBH)
                {
                    rand = EnemyPoolList.Instance.indexSmallFollower;
                }

                for (int j = 0; j < 9 + randR; j++)
                {
                    yield return new WaitForSeconds(0.7f);

                    if (rand == EnemyPoolList.Instance.indexMeteorite)
                    {
                        SpawnMeteorite();
                    }
                    else
                    {
                        SpawnOneTypeEnnemy(rand, 1);
                    }

                    if (rand == EnemyPoolList.Instance.indexBlackHole && j == 4)
                    {
                        break;
                    }
                }

                // The loop step raises i from 0 to 1 before the next spawn, which is why the bonus
                // check on levels 3 and 5 tests i == 1.
                i = 0;
                level++;
                bossSpawn++;

                // After bossSpawnWave levels a boss is placed, and the loop waits for it to be
                // destroyed with the same 9 s polling as BossGamemode. The level counter then
                // restarts and the gap is re-rolled.
                if (bossSpawn >= bossSpawnWave)
                {
                    StartCoroutine(bossOnApproach());
                    yield return new WaitForSeconds(timeSpawning);
                    GameObject currentBoss = Instantiate(bossObj, new Vector3(0, 0, -10000), Quaternion.identity);
                    currentBoss.transform.parent = EnemyPoolList.Instance.gameObject.transform;

                    currentBoss.GetComponent<BossManager>().bossLevel = currentbossLevel;

                    for (int t = 0; t < 10; t++)
                    {
                        if (t == 9)
                        {
                            if (currentBoss == null)
                            {
                                bossSpawn = 0;
                                RandomSpawnBossWave();
                                currentbossLevel++;
                                if (currentbossLevel > 4)
                                {
                                    currentbossLevel = 4;
                                }
                                break;
                            }
                            else
                            {
                                t = 0;
                            }
                        }
                        yield return new WaitForSecondsRealtime(1.0f);
                    }
                }

            }

        }
    }


    public void RandomSpawnBossWave()
    {
        // rand is -1, 0, 1 or 2, and a 2 is re-rolled to 1 or 2. The new gap is 20 + rand minus
        // the old gap, which mirrors the old distance from 10: an old gap of 12 with rand 0 gives
        // 8, and an old gap of 9 with rand 1 gives 12.
        int rand = UnityEngine.Random.Range(-1, 3);
        if (rand == 2)
        {
            rand = UnityEngine.Random.Range(1, 3);
        }
        bossSpawnWave = 10 + rand + (-(bossSpawnWave - 10));
    }

    public void SpawnMeteorite(int nb = 1)
    {
        for (int i = 0; i < nb; i++)
        {
            // Meteorites start right on the sphere surface, half of this object's x scale from its
            // centre.
            Vector3 meteoritePosition = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2) + this.gameObject.transform.position;
            EnemyPoolList.Instance.SpawnEnemy(EnemyPoolList.Instance.indexMeteorite, meteoritePosition);
        }
    }

    IEnumerator bossOnApproach()
    {
        // Five cycles of 0.8 s shown and 0.4 s hidden give 6 s of flashing after one alarm.
        int x = 0;
        SoundManager.Instance.PlayAlarmSound();

        while (x < 5)
        {
            bossApproach.SetActive(true);
            yield return new WaitForSeconds(0.8f);
            bossApproach.SetActive(false);
            yield return new WaitForSeconds(0.4f);
            x++;
        }
    }

    public void SpawnSelectedEnemy(int index)
    {
        // Lifts the spawn point off the surface by half of the prefab's y scale.
        spawnPosition = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2 + (ennemys[index].transform.localScale.y * 0.5f)) + this.gameObject.transform.position;
        EnemyPoolList.Instance.SpawnEnemy(index, spawnPosition);
    }

    public void SpawnEnemyWithBonus(int index)
    {
        // Always uses distFromSpace, whatever fromSpace is set to, and flags the pooled enemy to
        // drop a bonus.
        spawnPosition = UnityEngine.Random.onUnitSphere * distFromSpace + this.gameObject.transform.position;
        GameObject enemy = EnemyPoolList.Instance.SpawnEnemy(index, spawnPosition);
        enemy.GetComponent<EnnemyManager>().spawnBonus = true;
    }


    public void SpawnOneTypeEnnemy(int index, int nb)
    {
        // Picks one centre, either on the surface or at distFromSpace, then places nb enemies each
        // exactly 3 units from it in random directions; an nb of 0 or less spawns nothing.
        if (!fromSpace)
        {
            spawnPosition = UnityEngine.Random.onUnitSphere * (this.gameObject.transform.localScale.x / 2) + this.gameObject.transform.position;
        }
        else
        {
            spawnPosition = UnityEngine.Random.onUnitSphere * distFromSpace + this.gameObject.transform.position;
        }
        for (int i = 0; i <= nb - 1; i++)
        {
            Vector3 spawnRand = UnityEngine.Random.onUnitSphere * 3 + spawnPosition;
            EnemyPoolList.Instance.SpawnEnemy(index, spawnRand);
        }
    }

    public void SpawnOneTypeEnnemyAtPos(int index, int nb, Vector3 spawnPosition)
    {
        for (int i = 0; i <= nb - 1; i++)
        {
            Vector3 spawnRand = UnityEngine.Random.onUnitSphere * 3 + spawnPosition;
            GameObject enemy = EnemyPoolList.Instance.SpawnEnemy(index, spawnRand);
            // Parenting under parentMassWave lets StartMassMode end a wave only once all of its
            // enemies are gone.
            enemy.transform.parent = parentMassWave.transform;
        }
    }
}
