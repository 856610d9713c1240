/*
 * Makes a text object blink from Start onward, forever: visible for 0.7 s, then hidden for 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlinkTxt : MonoBehaviour
{
    public GameObject txt;
    

    // Start is called before the first frame update
    void Start()
    {

        StartCoroutine(Blink());
    }

    public IEnumerator Blink()
    {
        while (true)
        {
            // WaitForSeconds follows Time.timeScale, so the blinking halts while time is frozen.
            yield return (new WaitForSeconds(0.7f));
            txt.SetActive(false);
            yield return (new WaitForSeconds(0.5f));
            txt.SetActive(true);
        }
    }
}
