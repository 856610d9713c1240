using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton on the player's pickup object, tagged "Getter". Counts the score, or the ammo in game
/// mode 3, banks diamonds and runs each bonus pickup's effect for its time.
/// </summary>
public class Getter : MonoBehaviour
{
    /// /////////////////SINGLETON/////////////////////////////////
    private static Getter _instance;
    public static Getter Instance
    {
        get
        {
            return _instance;
        }
    }
    //////////////////////////////////////////////////////////////

    public Text scoreTxt;
    [HideInInspector]
    public int score;
    public int currentAmmo;

    public GameObject pointBonusGetter;

    [HideInInspector]
    public bool pointBonusIsActive;
    [HideInInspector]
    public bool randShotBonusIsActive;

    GameObject shooter;

    void Awake()
    {
        //////////SINGLETON///////////////
        if (_instance == null)
            _instance = this;
        else
        {
            Destroy(transform.gameObject);
            return;
        }
        //////////////////////////////////
    }

    void Start()
    {
        shooter = GameObject.FindGameObjectWithTag("Shooter");
        pointBonusGetter.SetActive(false);
        SetScoreTxt();
    }

    /// <summary>
    /// In game mode 3 a point is one more ammo. Elsewhere it adds 1, or the shown combo rounded
    /// down, so x2.7 adds 2.
    /// </summary>
    public void GetPoint()
    {
        if (SpawnEnnemi.Instance.currentGamemode == 3)
        {
            currentAmmo++;
        }
        else if (Multiplicator.Instance.x >= 2)
        {
            score += Mathf.FloorToInt(Multiplicator.Instance.x);
        }
        else
        {
            score++;
        }
        SoundManager.Instance.PlayGetScoreSound();
        SetScoreTxt();
    }

    public void RemoveAmmoGamemode3()
    {
        currentAmmo--;
        SetScoreTxt();
    }

    /// <summary>
    /// The score text shows the ammo in game mode 3 and the score otherwise.
    /// </summary>
    void SetScoreTxt()
    {
        if (SpawnEnnemi.Instance.currentGamemode == 3)
        {
            scoreTxt.text = "" + currentAmmo;
        }
        else
        {
            scoreTxt.text = "" + score;
        }
    }

    /// <summary>
    /// Adds to the saved balance the shop spends and to the lifetime earned statistic.
    /// </summary>
    public void GetDiamond()
    {
        PlayerPrefs.SetInt("DiamondAmount", PlayerPrefs.GetInt("DiamondAmount") + 1);
        PlayerPrefs.SetInt("MoneyEarn", PlayerPrefs.GetInt("MoneyEarn") + 1);
    }

    /// <summary>
    /// Movement's boost keeps its own time.
    /// </summary>
    public void GetSpeedBonus(float time)
    {
        Movement.Instance.StartBoost(time);
        SoundManager.Instance.PlayTimeBonusSound();
    }

    public void GetShotBonus(float time)
    {
        StartCoroutine(ShotBonus(time));
    }

    /// <summary>
    /// Three bullets per shot for time scaled seconds.
    /// </summary>
    IEnumerator ShotBonus(float time)
    {
        shooter.GetComponent<Shoot>().shootingBonusActive = true;
        SoundManager.Instance.PlayShootBonusSound();
        yield return new WaitForSeconds(time);
        shooter.GetComponent<Shoot>().shootingBonusActive = false;
    }

    public void GetBombBonus()
    {
        Bomb.Instance.SetBombAmount(1);
        SoundManager.Instance.PlayBombBonusSound();
    }

    public void GetPointBonus(float time)
    {
        StartCoroutine(PointBonus(time));
    }

    /// <summary>
    /// Shows the wider point getter for time scaled seconds; the combo does not fade meanwhile.
    /// </summary>
    IEnumerator PointBonus(float time)
    {
        pointBonusIsActive = true;
        pointBonusGetter.SetActive(true);
        yield return new WaitForSeconds(time);
        pointBonusGetter.SetActive(false);
        pointBonusIsActive = false;
    }

    public void GetRandomShotBonus(float time)
    {
        StartCoroutine(RandomShotBonus(time));
    }

    /// <summary>
    /// Turns on one shot effect, drawn at random, for time scaled seconds: fire rate, range or
    /// straight shots.
    /// </summary>
    IEnumerator RandomShotBonus(float time)
    {
        randShotBonusIsActive = true;
        Shoot shoot = shooter.GetComponent<Shoot>();

        // Integer Range excludes the maximum, so rand is 0, 1 or 2.
        int rand = Random.Range(0, 3);
        if (rand == 0)
        {
            shoot.frequenceBonusIsActive = true;
        }
        else if (rand == 1)
        {
            shoot.rangeBonusIsActive = true;
        }
        else
        {
            shoot.straightBonusIsActive = true;
        }

        yield return new WaitForSeconds(time);

        // Only this bonus sets these, and only one at a time, so all three can be cleared.
        shoot.frequenceBonusIsActive = false;
        shoot.rangeBonusIsActive = false;
        shoot.straightBonusIsActive = false;
        randShotBonusIsActive = false;
    }
}
