/*
 * Controls the planet's transparency from a slider. The value is read from PlayerPrefs on start,
 * defaulting to 1. Each change updates the planet's grey material alpha, a percentage label and a
 * warning text in English (language 0) or French (language 1). The value is only saved when SetOK
 * is called. The class also hides or restores a list of game UI objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlanetOpacity : MonoBehaviour
{
    public Slider slider;
    public GameObject planet;
    public Text txt;
    float opacity;
    Color planetColor;

    public Text valueTxt;
    public GameObject screenModeTxt;

    public List<GameObject> gameUI = new List<GameObject>();

    private void Start()
    {
        if (!PlayerPrefs.HasKey("PlanetOpacity"))
        {
            PlayerPrefs.SetFloat("PlanetOpacity", 1);
            opacity = 1f;
            slider.value = 1f;
            SetScreen();
        }
        else
        {
            opacity = PlayerPrefs.GetFloat("PlanetOpacity");
            slider.value = opacity;
            SetScreen();
        }
    }
    public void OnSliderValueChange()
    {
        opacity = slider.value;
        SetScreen();
    }
    public void UIOff()
    {
        for (int i = 0; i < gameUI.Count; i++)
        {
            gameUI[i].SetActive(false);
        }
        LifeDisplay.Instance.speedShotButton.SetActive(false);
        LifeDisplay.Instance.chargeAmmoButton.SetActive(false);
    }
    public void UIOn()
    {
        for (int i = 0; i < gameUI.Count; i++)
        {
            gameUI[i].SetActive(true);
        }
        // The two LifeDisplay buttons come back only in gamemode 3, though UIOff always hides
        // them.
        if (SpawnEnnemi.Instance.currentGamemode == 3)
        {
            LifeDisplay.Instance.speedShotButton.SetActive(true);
            LifeDisplay.Instance.chargeAmmoButton.SetActive(true);
        }
    }
    public void SetScreen()
    {
        if (LanguageManager.Instance.language == 0)
        {
            // Below half opacity, the warning is about telling front and back enemies apart;
            // otherwise it is about the planet being hard to see. Other language values leave the
            // text unchanged.
            if (opacity < 0.5f)
            {
                txt.text = "Be careful to not confuse the enemies in front and behind !";
            }
            else
            {
                txt.text = "Be careful the planet might not be visible !";
            }
        }
        else if (LanguageManager.Instance.language == 1)
        {
            if (opacity < 0.5f)
            {
                txt.text = "Attention à ne pas confondre les ennemis devant et derrière !";
            }
            else
            {
                txt.text = "Attention la planète peut ne plus être visible !";
            }
        }
        

        planetColor = new Color(0.3f, 0.3f, 0.3f, opacity);

        // Shown as a whole percentage, for example 0.374 displays as 37.
        valueTxt.text = string.Empty + Mathf.RoundToInt(opacity*100);

        planet.GetComponent<Renderer>().material.SetColor("_Color", planetColor);
    }

    public void SetOK()
    {
        PlayerPrefs.SetFloat("PlanetOpacity",opacity);
    }
    public void SetOffScreenModeTxt()
    {
        StartCoroutine(OffScreenModeTxt());
    }
    IEnumerator OffScreenModeTxt()
    {
        // Uses real time so the text still disappears while the game is paused.
        yield return new WaitForSecondsRealtime(2f);
        screenModeTxt.SetActive(false);
    }
}
