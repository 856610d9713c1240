/*
 * Keeps two UI toggles, two audio sources and the SoundMute and MusicMute PlayerPrefs keys in
 * step. Start applies the stored state to the sources and toggles, and writes 0 to both keys on
 * first run. SetSound and SetMusic work the other way: they read the toggle and save the result. A
 * stored 0 means audible with the toggle on, and 1 means muted with the toggle off. Either source
 * may be left unassigned, in which case only the toggle and the key change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SetSoundMute : MonoBehaviour
{
    public Toggle soundT;
    public Toggle musicT;
    /// <summary>
    /// These hold true while the matching channel is muted, the reverse of the toggle.
    /// </summary>
    private bool soundActive;
    private bool musicActive;

    public AudioSource soundSource;
    public AudioSource musicSource;

    void Start()
    {
        // Only SoundMute is checked for existence. MusicMute is read with GetInt, which gives 0,
        // audible, if the key is absent.
        if (PlayerPrefs.HasKey("SoundMute"))
        {
            if (PlayerPrefs.GetInt("SoundMute") == 0)
            {
                if (soundSource != null)
                {
                    soundSource.mute = false;
                }
                soundActive = false;
                soundT.isOn = true;
            }
            else
            {
                if (soundSource != null)
                {
                    soundSource.mute = true;
                }
                soundActive = true;
                soundT.isOn = false;
            }

            if (PlayerPrefs.GetInt("MusicMute") == 0)
            {
                if (musicSource != null)
                {
                    musicSource.mute = false;
                }
                musicActive = false;
                musicT.isOn = true;
            }
            else
            {
                if (musicSource != null)
                {
                    musicSource.mute = true;
                }
                musicActive = true;
                musicT.isOn = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("SoundMute", 0);
            PlayerPrefs.SetInt("MusicMute", 0);
            if (soundSource != null)
            {
                soundSource.mute = false;
            }
            soundActive = false;
            soundT.isOn = true;
            if (musicSource != null)
            {
                musicSource.mute = false;
            }
            musicActive = false;
            musicT.isOn = true;
        }
    }

    public void SetSound()
    {
        // Acts on the toggle's current value, so it must run after the toggle has changed.
        if (!soundT.isOn)
        {
            if (soundSource != null)
            {
                soundSource.mute = true;
            }
            soundActive = true;

            PlayerPrefs.SetInt("SoundMute", 1);
        }
        else
        {
            if (soundSource != null)
            {
                soundSource.mute = false;
            }
            soundActive = false;

            PlayerPrefs.SetInt("SoundMute", 0);
        }
    }

    public void SetMusic()
    {
        // Mirrors SetSound for the music toggle, source and MusicMute key.
        if (!musicT.isOn)
        {
            if (musicSource != null)
            {
                musicSource.mute = true;
            }
            musicActive = true;

            PlayerPrefs.SetInt("MusicMute", 1);
        }
        else
        {
            if (musicSource != null)
            {
                musicSource.mute = false;
            }
            musicActive = false;

            PlayerPrefs.SetInt("MusicMute", 0);
        }
    }
}
