/*
 * Holds the vibration on/off setting as a single instance, loading it from the "vibration"
 * PlayerPrefs key at Start and saving it on each toggle change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActiveVibrations : MonoBehaviour
{
    /// /////////////////SINGLETON/////////////////////////////////
    private static ActiveVibrations _instance;
    public static ActiveVibrations Instance
    {
        get
        {
            return _instance;
        }
    }
    //////////////////////////////////////////////////////////////

    public bool vibrate;
    public Toggle toggle;

    /// <summary>
    /// Only the first instance survives; later duplicates destroy their GameObject and stop.
    /// </summary>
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

    // Start is called before the first frame update
    void Start()
    {
        // With no stored key the setting defaults to on and 1 is saved. A stored 1 means on, and
        // any other value means off.
        if (!PlayerPrefs.HasKey("vibration"))
        {
            PlayerPrefs.SetInt("vibration", 1);
            vibrate = true;
        }
        else if (PlayerPrefs.GetInt("vibration") == 1)
        {
            vibrate = true;
            toggle.isOn = true;
        }
        else
        {
            vibrate = false;
            toggle.isOn = false;
        }
    }

    /// <summary>
    /// Switching on calls Vibration.Vibrate(100) once before saving 1, so turning it on also gives
    /// one vibration. Switching off saves 0 without vibrating.
    /// </summary>
    public void OnToggleChange()
    {
        if (toggle.isOn)
        {
            vibrate = true;
            Vibration.Vibrate(100);
            PlayerPrefs.SetInt("vibration", 1);
        }
        else
        {
            vibrate = false;
            PlayerPrefs.SetInt("vibration", 0);
        }
        
    }
}
