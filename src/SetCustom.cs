/*
 * Builds the customisation preview from saved choices. Start reads the ship, planet, music and
 * per-ship color indices from PlayerPrefs, then spawns or plays the matching entries of the four
 * lists. Each Change method re-reads its own key and rebuilds only its own part, so it should be
 * called after the matching choice is saved. ChangeShip ends with ChangeColor, because the color
 * key depends on the ship index. A second instance removes its own GameObject in Awake, so
 * Instance keeps pointing at the first one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SetCustom : MonoBehaviour
{
    private static SetCustom _instance;

    private int currentShipIndex;
    private int currentPlanetIndex;
    private int currentMusicIndex;
    [HideInInspector]
    public int currentColorIndex;

    public GameObject shipPos;
    public GameObject planetPos;

    public GameObject shipParent;
    public GameObject planetParent;
    private GameObject currentShip;
    private GameObject currentPlanet;
    public GameObject soundManager;
    public List<GameObject> shipObj = new List<GameObject>();
    public List<GameObject> planetObj = new List<GameObject>();
    public List<Material> colorObj = new List<Material>();
    public List<string> musicObj = new List<string>();

    public static SetCustom Instance
    { get { return _instance; } }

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

    /// <summary>
    /// Each stored index must be below the count of its list, or the lookup throws.
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a first run uses entry 0 of every list.
    /// </summary>
    public void Start()
    {
        //get
        currentShipIndex = PlayerPrefs.GetInt("SelectShip");
        currentPlanetIndex = PlayerPrefs.GetInt("SelectPlanet");
        currentMusicIndex = PlayerPrefs.GetInt("SelectMusic");
        // Colors are saved per ship, so ship 2 reads the key SelectColor2.
        currentColorIndex = PlayerPrefs.GetInt("SelectColor" + currentShipIndex);        

        //set ship
        currentShip = Instantiate(shipObj[currentShipIndex], shipPos.transform.position, Quaternion.identity);
        currentShip.transform.parent = shipParent.transform;
        // Setting transform.parent keeps world placement, so the local rotation and zero local
        // position are set afterwards. This seats the ship at shipParent's origin, turned 180
        // degrees about y, and overrides the shipPos spawn point.
        currentShip.transform.localEulerAngles = new Vector3(0, 180, 0);
        currentShip.transform.localPosition = Vector3.zero;
        currentShip.SetActive(true);

        //set planet
        currentPlanet = Instantiate(planetObj[currentPlanetIndex], planetPos.transform.position, Quaternion.identity);
        currentPlanet.transform.parent = planetParent.transform;
        currentPlanet.SetActive(true);
        // Assigning the parent keeps world scale, which alters local scale under a scaled parent.
        // Copying the prefab's localScale back restores its own size relative to planetParent.
        currentPlanet.transform.localScale = planetObj[currentPlanetIndex].transform.localScale;

        //set music
        soundManager.GetComponent<AudioSource>().clip = Resources.Load("Music/" + musicObj[currentMusicIndex], typeof(AudioClip)) as AudioClip;
        soundManager.GetComponent<AudioSource>().Play();

        //set color
        currentShip.GetComponent<Renderer>().material = colorObj[currentColorIndex];
    }

    /// <summary>
    /// Rebuilds the ship from the saved SelectShip index with the same placement as Start, then
    /// applies that ship's own saved color.
    /// </summary>
    public void ChangeShip()
    {
        Destroy(currentShip);

        //get
        currentShipIndex = PlayerPrefs.GetInt("SelectShip");        
        //set
        currentShip = Instantiate(shipObj[currentShipIndex], shipPos.transform.position, Quaternion.identity);
        currentShip.transform.parent = shipParent.transform;
        currentShip.transform.localPosition = Vector3.zero;
        currentShip.transform.localEulerAngles = new Vector3(0, 180, 0);
        currentShip.SetActive(true);

        //set right color
        ChangeColor();
    }

    public void ChangePlanet()
    {
        Destroy(currentPlanet);

        //get
        currentPlanetIndex = PlayerPrefs.GetInt("SelectPlanet");
        //set planet
        currentPlanet = Instantiate(planetObj[currentPlanetIndex], planetPos.transform.position, Quaternion.identity);
        currentPlanet.transform.parent = planetParent.transform;
        currentPlanet.SetActive(true);
        currentPlanet.transform.localScale = planetObj[currentPlanetIndex].transform.localScale;
    }

    /// <summary>
    /// Needs currentShip to exist, so it works only after Start or ChangeShip. It uses the ship
    /// index held in memory rather than reading SelectShip again.
    /// </summary>
    public void ChangeColor()
    {        
        //get
        currentColorIndex = PlayerPrefs.GetInt("SelectColor" + currentShipIndex);
        //set color
        currentShip.GetComponent<Renderer>().material = colorObj[currentColorIndex];
    }

    /// <summary>
    /// Reloads the clip by name from a Resources/Music folder and restarts it. The as-cast yields
    /// null when no AudioClip is found at that path.
    /// </summary>
    public void ChangeMusic()
    {
        //get
        currentMusicIndex = PlayerPrefs.GetInt("SelectMusic");
        
        //set music
        soundManager.GetComponent<AudioSource>().clip = Resources.Load("Music/" + musicObj[currentMusicIndex], typeof(AudioClip)) as AudioClip;
        soundManager.GetComponent<AudioSource>().Play();
    }
}
