/*
 * Plays the game's sound effects through PlayOneShot on one AudioSource, so clips overlap instead
 * of cutting each other off. The music clip plays through the AudioSource on musicListener
 * instead. Each Play method pairs one clip with its own volume scale. The menu sounds (button,
 * buy, select and locked) share soundVol, and the rest use fixed numbers. Other scripts reach it
 * through Instance, which the first instance to wake takes; later ones destroy their GameObject.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;
    public AudioSource audioSource;
    public GameObject musicListener;
    public AudioClip music;
    public AudioClip shoot;
    public AudioClip shootX;
    public AudioClip hurt;
    public AudioClip kill;
    public AudioClip explo1;
    public AudioClip explo2;
    public AudioClip explo3;
    public AudioClip die;
    public AudioClip bomb;
    public AudioClip timeBonus;
    public AudioClip shootBonus;
    public AudioClip lifeBonus;
    public AudioClip bombBonus;
    public AudioClip getScore;
    public AudioClip button;
    public AudioClip diamond;
    public AudioClip buy;
    public AudioClip clic;
    public AudioClip locked;
    public AudioClip select;
    public AudioClip alarm;

    public float soundVol = 0.2f;
    public float musicVol = 0.3f;

    public static SoundManager Instance
    { get { return _instance; } }

    /// <summary>
    /// Instance stays null until the first Awake here has run.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(transform.gameObject);
            return;
        }
    }

    public void PlayMusic()
    {
        // musicListener must carry an AudioSource. The music is a one-shot at 0.08, so this call
        // does not loop it.
        musicListener.GetComponent<AudioSource>().PlayOneShot(music, 0.08f);
    }

    public void PlayDiamondSound()
    {
        audioSource.PlayOneShot(diamond, 0.4f);
    }

    public void PlayShootSound()
    {
        // At 0.02, the quietest scale in this class, shared with PlayShootXSound.
        audioSource.PlayOneShot(shoot, 0.02f);
    }

    public void PlayShootXSound()
    {
        audioSource.PlayOneShot(shootX, 0.02f);
    }

    public void PlayHurtSound()
    {
        audioSource.PlayOneShot(hurt, 0.5f);
    }

    public void PlayKillSound()
    {
        audioSource.PlayOneShot(kill, 0.2f);
    }

    public void PlayDieSound()
    {
        audioSource.PlayOneShot(die, 0.2f);
        // Deactivating musicListener also stops any music playing from its AudioSource.
        musicListener.SetActive(false);
    }

    public void PlayBombSound()
    {
        audioSource.PlayOneShot(bomb, 0.2f);
    }

    public void PlayTimeBonusSound()
    {
        audioSource.PlayOneShot(timeBonus, 0.3f);
    }

    public void PlayShootBonusSound()
    {
        audioSource.PlayOneShot(shootBonus, 0.3f);
    }

    public void PlayLifeBonusSound()
    {
        audioSource.PlayOneShot(lifeBonus, 0.3f);
    }

    public void PlayBombBonusSound()
    {
        audioSource.PlayOneShot(bombBonus, 0.2f);
    }

    public void PlayGetScoreSound()
    {
        audioSource.PlayOneShot(getScore, 0.05f);
    }

    public void PlayButtonSound()
    {
        // soundVol is a public field, so the four menu sounds can be rebalanced together from the
        // inspector.
        audioSource.PlayOneShot(button, soundVol);
    }

    public void PlayBuySound()
    {
        audioSource.PlayOneShot(buy, soundVol);
    }

    public void PlaySelectSound()
    {
        audioSource.PlayOneShot(select, soundVol);
    }

    public void PlayLockedSound()
    {
        audioSource.PlayOneShot(locked, soundVol);
    }

    public void PlayClicSound()
    {
        audioSource.PlayOneShot(clic, 0.7f);
    }

    public void PlayAlarmSound()
    {
        audioSource.PlayOneShot(alarm, 0.4f);
    }
}
