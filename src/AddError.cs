/*
 * Shows an error text object for 1.5 seconds together with the locked sound. It is reached through
 * a single Instance, so other code can call PrintError.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AddError : MonoBehaviour
{
    /// /////////////////SINGLETON/////////////////////////////////
    private static AddError _instance;
    public static AddError Instance
    {
        get
        {
            return _instance;
        }
    }
    //////////////////////////////////////////////////////////////

    public GameObject errorTxt;

   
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

    /// <summary>
    /// Each call starts its own coroutine. With overlapping calls, the earlier coroutine hides the
    /// text 1.5 s after its own start.
    /// </summary>
    public void PrintError()
    {
        StartCoroutine(ErrorCo());
    }

    IEnumerator ErrorCo()
    {
        errorTxt.SetActive(true);

        SoundManager.Instance.PlayLockedSound();

        // Uses a realtime wait, so the text still hides after 1.5 s when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(1.5f);

        errorTxt.SetActive(false);
    }
}
