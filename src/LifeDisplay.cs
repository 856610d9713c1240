using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton that keeps the player's lives in half-heart steps and shows them as hearts. An active
/// shield takes one loss; at 0 the game ends and the game-over panel offers a continue for an ad.
/// </summary>
public class LifeDisplay : MonoBehaviour
{
    /// /////////////////SINGLETON/////////////////////////////////
    private static LifeDisplay _instance;
    public static LifeDisplay Instance
    {
        get
        {
            return _instance;
        }
    }
    //////////////////////////////////////////////////////////////

    public float startLife;
    [HideInInspector]
    public float currentLife;

    public List<Image> hearts = new List<Image>();
    public Sprite fullHeart;
    public Sprite halfHeart;
    public Sprite emptyHeart;

    public GameObject shield;
    [HideInInspector]
    public bool shieldIsActive;

    public GameObject speedShotButton;
    public GameObject chargeAmmoButton;

    public GameObject gameOverPanel;
    public PauseButton pauseButton;

    bool isDead;
    float startTime;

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
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_GAME_ID");

        currentLife = startLife;
        SetHearts();
        startTime = Time.unscaledTime;
    }

    /// <summary>
    /// value is in lives and may be a half. A gain stops at startLife. A loss is taken by an
    /// active shield instead; otherwise it hurts, and reaching 0 ends the game once.
    /// </summary>
    public void ChangeLife(float value)
    {
        if (value < 0)
        {
            if (shieldIsActive)
            {
                shield.SetActive(false);
                shieldIsActive = false;
                return;
            }
            SoundManager.Instance.PlayHurtSound();
        }

        currentLife += value;
        if (currentLife > startLife)
        {
            currentLife = startLife;
        }
        SetHearts();

        if (currentLife <= 0 && !isDead)
        {
            isDead = true;
            EndGame();
        }
    }

    public void GetHalfHeart()
    {
        ChangeLife(0.5f);
    }

    /// <summary>
    /// Heart i is full from i + 1 lives, half from i + 0.5, else empty. For example 1.5 lives show
    /// full, half, empty.
    /// </summary>
    void SetHearts()
    {
        for (int i = 0; i < hearts.Count; i++)
        {
            if (currentLife >= i + 1)
            {
                hearts[i].sprite = fullHeart;
            }
            else if (currentLife >= i + 0.5f)
            {
                hearts[i].sprite = halfHeart;
            }
            else
            {
                hearts[i].sprite = emptyHeart;
            }
        }
    }

    /// <summary>
    /// Freezes the game, shows the game-over panel and saves the game statistics. The play time
    /// counts in real seconds since the start or the last continue.
    /// </summary>
    void EndGame()
    {
        SoundManager.Instance.PlayDieSound();
        Time.timeScale = 0;
        gameOverPanel.SetActive(true);

        int timeParty = Mathf.RoundToInt(Time.unscaledTime - startTime);
        PlayerPrefs.SetInt("NbParty", PlayerPrefs.GetInt("NbParty") + 1);
        PlayerPrefs.SetInt("TimePlay", PlayerPrefs.GetInt("TimePlay") + timeParty);
        if (timeParty > PlayerPrefs.GetInt("TimeParty"))
        {
            PlayerPrefs.SetInt("TimeParty", timeParty);
        }

        // The best score is kept for the regular mode only.
        if (SpawnEnnemi.Instance.currentGamemode == 0 && Getter.Instance.score > PlayerPrefs.GetInt("PlayerScore0"))
        {
            PlayerPrefs.SetInt("PlayerScore0", Getter.Instance.score);
        }
    }

    /// <summary>
    /// The continue button on the game-over panel. The result arrives through AddToLife.
    /// </summary>
    public void RequestAddToLife()
    {
        UnityEngine.Advertisements.ShowOptions so = new UnityEngine.Advertisements.ShowOptions();
        so.resultCallback = AddToLife;
        UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", so);
    }

    public void AddToLife(UnityEngine.Advertisements.ShowResult sr)
    {
        // Only a finished video refills the lives and resumes after the countdown. Skipped or
        // failed views show an error and leave the panel up.
        if (sr == UnityEngine.Advertisements.ShowResult.Finished)
        {
            PlayerPrefs.SetInt("AddSee", PlayerPrefs.GetInt("AddSee") + 1);
            currentLife = startLife;
            SetHearts();
            isDead = false;
            startTime = Time.unscaledTime;
            gameOverPanel.SetActive(false);
            pauseButton.RestartingCo(true);
        }
        else
        {
            AddError.Instance.PrintError();
        }
    }
}
