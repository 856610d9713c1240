/*
 * Keeps one scene-wide explosion setting. It is read from the PlayerPrefs key "explosion" at Start
 * and written back whenever the UI toggle changes, and other code reads explode through Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActiveExplosions : MonoBehaviour
{
    /// /////////////////SINGLETON/////////////////////////////////
    private static ActiveExplosions _instance;
    public static ActiveExplosions Instance
    {
        get
        {
            return _instance;
        }
    }
    //////////////////////////////////////////////////////////////

    public bool explode;
    public Toggle toggle;

    /// <summary>
    /// The first instance to wake becomes Instance. Any later copy destroys its whole GameObject,
    /// so Instance stays the earlier one.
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
        // A missing key counts as a first run: the setting defaults to on and 1 is stored. A
        // stored 1 means on, and any other value means off.
        if (!(PlayerPrefs.HasKey("explosion")))
        {
            PlayerPrefs.SetInt("explosion", 1);
            explode = true;
        }
        else if (PlayerPrefs.GetInt("explosion") == 1)
        {
            explode = true;
            toggle.isOn = true;
        }
        else
        {
            explode = false;
            toggle.isOn = false;
        }
    }

    public void OnToggleChange()
    {
        if (toggle.isOn)
        {
            explode = true;
            PlayerPrefs.SetInt("explosion", 1);
        }
        else
        {
            explode = false;
            PlayerPrefs.SetInt("explosion", 0);
        }
        
    }
}
