/*
 * Tracks a combo multiplier x that starts at 1.8 and grows through UpX, except in gamemode 1. The
 * multiplier is shown as text once it reaches 2. Each gain resets a font size to its maximum, and
 * a looping coroutine shrinks that size as time passes. When the size bottoms out, the combo ends
 * and x resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Multiplicator : MonoBehaviour
{
    public static Multiplicator Instance { get { return _instance; } }
    private static Multiplicator _instance;

    public Text xTxt;
    public GameObject xObj;
    public float x;
    public int size;
    GameObject getter;

    int sizeMin=15;
    int sizeMax=25;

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

    public void Start()
    {
        getter = GameObject.FindGameObjectWithTag("Getter");
        x = 1.8f;
        xObj.SetActive(false);
        size = sizeMin;
        StartCoroutine(DecreaseX());
    }

    public void UpX(float value)
    {
        if (SpawnEnnemi.Instance.currentGamemode != 1)
        {
            x += value;
            size = sizeMax;
            if (x >= 2)
            {
                xObj.SetActive(true);
                xTxt.text = "x" + x.ToString("F1");
                xTxt.fontSize = sizeMax;
            }
        }

    }

    public void SizeMax()
    {
        size = sizeMax;
        xTxt.fontSize = size;
    }

    /// <summary>
    /// Every 0.33 scaled seconds the size drops by one, unless the getter's point bonus is active.
    /// Going from 25 to 15 takes 10 ticks, and the next tick ends the combo, about 3.6 seconds in
    /// all. GetFloat returns 0 when nothing is saved, so the first idle tick stores 1.8.
    /// </summary>
    IEnumerator DecreaseX()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.33f);

            if (size > sizeMin)
            {
                if(!getter.GetComponent<Getter>().pointBonusIsActive)
                {
                    size--;
                    xTxt.fontSize = size;
                }                
            }
            else
            {
                if (PlayerPrefs.GetFloat("BestCombo") < x)
                {
                    PlayerPrefs.SetFloat("BestCombo", x);
                    PlayerPrefs.SetString("BestComboStr", "x" + x.ToString("F1"));
                }
                xObj.SetActive(false);
                size = sizeMin;
                x = 1.8f;
            }
        }
    }
}
