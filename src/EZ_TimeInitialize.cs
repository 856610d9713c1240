using UnityEngine;
using System.Collections;

/// <summary>
/// Kept across scenes, and fetches the server time again on every focus gain.
/// </summary>
public class EZ_TimeInitialize: MonoBehaviour
{
    //WARNING!!
    //this url must be manualy input using the script on google docs/sheets
    //WARNING!!
    public string url = "https://script.google.com/macros/s/YOUR_SCRIPT_ID/exec";
    public static bool isInitialized = false;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            Debug.LogWarning("EZ_TimeInitialize Gain focus");
            // Cancels a fetch still running, so only the newest one sets isInitialized.
            StopAllCoroutines();
            StartCoroutine(Init());
        }
        else
        {
            // Cleared on focus loss, so readers wait for a fresh time.
            isInitialized = false;
        }
    }

    IEnumerator Init()
    {
        yield return StartCoroutine(EZ_Time.GetServerTime(url));

        // this will fire after we get the result from the above coroutine
        Debug.Log("EZ_Time.GetServerTime completed.");
        isInitialized = true;
    }

}
