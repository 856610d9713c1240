/*
 * Runs one orbiting piece of a boss. It takes player bullets, updates its health sprite, flashes,
 * and spawns waves of pooled enemies when the owning BossManager asks. BossManager sets life and
 * startLife in its Start, calls StartBlinkWhite and StartSpawning during its spawn cycle, and sets
 * the orbit speed this object reads each frame. When life reaches zero, the piece removes itself
 * from the boss's usableEntities, asks the boss whether any pieces remain, and then destroys
 * itself.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class BossEntityManager : MonoBehaviour
{
    [HideInInspector] public int life = 200;
    [HideInInspector] public int startLife = 200;
    public GameObject boss;
    public GameObject lifeDisplay;

    public float speed;

    public Material mat;
    public Material black;
    public Material white;

    public List<Sprite> lifeSprite = new List<Sprite>();

    public List<GameObject> ennemiesPrefab = new List<GameObject>();

    private int level;

    private int enemyIndexRand;

    public float timeForWave;

    // Start is called before the first frame update
    void Start()
    {
        level = boss.GetComponent<BossManager>().bossLevel;
        // The random index chooses both this piece's look from ennemiesPrefab and, in
        // SpawningPhase, the pool in EnemyPoolList, so both lists are read at the same position.
        enemyIndexRand = Random.Range(0, ennemiesPrefab.Count);
        gameObject.GetComponent<Renderer>().material = ennemiesPrefab[enemyIndexRand].GetComponent<Renderer>().sharedMaterial;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerBullet")
        {
            life--;

            if (life > 0)
            {
                StartCoroutine(BlinkBlack());

                other.gameObject.SetActive(false);

                // Maps remaining life onto sprite indices 0 to 15. With startLife 200 and life
                // 199, 15/200*199 = 14.925, which rounds to 15, so lifeSprite needs at least 16
                // entries.
                float rapport = (15.0f / startLife) * life;

                int roundRapport = Mathf.RoundToInt(rapport);

                lifeDisplay.GetComponent<SpriteRenderer>().sprite = lifeSprite[roundRapport];
            }

            if (life <= 0)
            {
                if (ActiveVibrations.Instance.vibrate)
                {
                    Vibration.Vibrate(200);
                }
                if (ActiveExplosions.Instance.explode)
                {
                    ExplosionSpawnerPool.Instance.SpawnExplosion(gameObject.transform.position, black);
                }
                if (ActiveExplosions.Instance.explode)
                {
                    ExplosionSpawnerPool.Instance.SpawnExplosion(gameObject.transform.position, black);
                }
                SoundManager.Instance.PlayKillSound();

                // Removing the piece before the check lets CkeckIfEntityRest see the count reach
                // zero when the last piece dies.
                boss.GetComponent<BossManager>().usableEntities.Remove(gameObject);
                boss.GetComponent<BossManager>().CkeckIfEntityRest();
                Destroy(gameObject);
            }
        }
        // Touching the player costs the player one life and does not damage the piece.
        if (other.tag == "Player")
        {
            LifeDisplay.Instance.ChangeLife(-1);
        }
    }
    public void StartSpawning(int nbSpawn)
    {
        if (life > 0)
        {
            StartCoroutine(SpawningPhase(nbSpawn));
        }
    }
    IEnumerator SpawningPhase(int nbSpawn)
    {
        for (int j = 0; j < nbSpawn; j++)
        {
            EnemyPoolList.Instance.BossSpawnEnemy(enemyIndexRand, gameObject.transform.position);
            // Spawns one enemy per second, so a wave of nbSpawn lasts nbSpawn seconds, which is
            // how long BossManager waits after calling StartSpawning.
            yield return new WaitForSeconds(1);
        }
    }
    IEnumerator BlinkBlack()
    {
        var tmp = mat.color;
        gameObject.GetComponent<Renderer>().material = black;

        yield return new WaitForSeconds(0.02f);
        mat.color = tmp;
        gameObject.GetComponent<Renderer>().material = ennemiesPrefab[enemyIndexRand].GetComponent<Renderer>().sharedMaterial;
    }
    public void StartBlinkWhite(float time)
    {
        if (life > 0)
        {
            StartCoroutine(BlinkWhite(time));
        }
    }
    IEnumerator BlinkWhite(float time)
    {
        var tmp = mat.color;
        gameObject.GetComponent<Renderer>().material = white;

        yield return new WaitForSeconds(time);
        mat.color = tmp;
        gameObject.GetComponent<Renderer>().material = ennemiesPrefab[enemyIndexRand].GetComponent<Renderer>().sharedMaterial;
    }

    void Update()
    {
        // Turns by a number of degrees per frame around the boss, taken from the boss's
        // entitySpeed; ChangeSpeed rerolls it between -3 and 3, so a negative value reverses
        // direction.
        gameObject.transform.RotateAround(boss.transform.position, gameObject.transform.forward, boss.GetComponent<BossManager>().entitySpeed);
    }
}
