/*
 * Pauses the game by zeroing the time scale, disabling both joysticks and showing the pause menu.
 * Resuming runs a 3-2-1 countdown, then re-enables controls and restores the time scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseButton : MonoBehaviour
{
    public GameObject menuPause;
    public Button pauseButton;
    public LeftJoystick leftJoystick;
    public RightJoystick rightJoystick;
    public Text txt;
    public GameObject thxTxt;

    void Start()
    {
        thxTxt.SetActive(false);
        menuPause.SetActive(false);
    }
    public void SetPause()
    {
        Time.timeScale = 0;
        pauseButton.interactable = false;
        leftJoystick.enabled = false;
        rightJoystick.enabled = false;
        menuPause.SetActive(true);
    }

    public void SetStart()
    {
        menuPause.SetActive(false);

        StartCoroutine(Restarting(false));
    }

    public void RestartingCo(bool viewAdd)
    {
        StartCoroutine(Restarting(viewAdd));
    }

    public IEnumerator Restarting(bool viewAdd)
    {
        if (viewAdd)
        {
            thxTxt.SetActive(true);            
        }
        txt.text = "3";
        SoundManager.Instance.PlayBombBonusSound();
        // Real-time waits are needed because the time scale is still 0 here, and scaled waits
        // would never finish.
        yield return new WaitForSecondsRealtime(0.5f);
        txt.text = "2";
        SoundManager.Instance.PlayBombBonusSound();
        yield return new WaitForSecondsRealtime(0.5f);
        txt.text = "1";
        SoundManager.Instance.PlayBombBonusSound();
        yield return new WaitForSecondsRealtime(0.5f);
        txt.text = string.Empty;
        if (viewAdd)
        {
            thxTxt.SetActive(false);
        }
        // Restores slow motion rather than full speed when a boost was active at pause time.
        if (Movement.Instance.boostOn)
        {
            Time.timeScale = 0.1f;
        }
        else
        {
            Time.timeScale = 1;
        }
        rightJoystick.enabled = true;
        leftJoystick.enabled = true;
        pauseButton.interactable = true;
    }

    public void Restart()
    {
        // Time.timeScale is global and outlives scene loads, so it is reset before reloading scene
        // 0.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }
}
