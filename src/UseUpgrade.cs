using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UseUpgrade : MonoBehaviour {

    private static UseUpgrade _instance;
    public static UseUpgrade Instance { get { return _instance; } }

    public GameObject shield;
    public GameObject bomb;
    public GameObject ally;
    public GameObject speed;
    public GameObject randomBonus;
    [Space(10)]
    public GameObject unlockDebug;
    [Space(10)]
    public Text shieldNbTxt;
    public Text bombNbTxt;
    public Text allyNbTxt;
    public Text speedNbTxt;
    public Text randBonusNbTxt;
    [Space(10)]
    public string shieldNamePPref;
    public string bombNamePPref;
    public string allyNamePPref;
    public string speedNamePPref;
    public string randBonusNamePPref;

    [Space(10)]
    [HideInInspector] public bool haveUpgrade;
    [Space(10)]
    [HideInInspector] public bool shieldIsActive;
    [HideInInspector] public bool allyIsActive;
    [HideInInspector] public bool speedIsActive;
    [Space(10)]
    public GameObject allyObj;
    public GameObject speedDebugParticleObj;
    public GameObject spawnBonusPosObj;
    public GameObject allyShip;
    GameObject mover;
    public GameObject bonusParent;

    [Space(10)]
    public List<GameObject> bonusObj = new List<GameObject>();


    void Awake () {
        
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

    // Use this for initialization
    public void Start() {
        #if UNITY_STANDALONE
        if(unlockDebug != null){ unlockDebug.SetActive(true); }
        #endif
        bonusParent = GameObject.FindGameObjectWithTag("BonusParent");
        mover = GameObject.FindGameObjectWithTag("Mover");
        allyShip.GetComponent<Renderer>().material = SetCustom.Instance.colorObj[SetCustom.Instance.currentColorIndex];
        SetUpgradeMenu();

    }

    public bool SetUpgradeMenu()
    {
        haveUpgrade = false;

        //Shield
        if (PlayerPrefs.GetInt(shieldNamePPref) > 0)
        {
            shield.SetActive(true);
            shieldNbTxt.text = "" + PlayerPrefs.GetInt(shieldNamePPref);
            haveUpgrade = true;
        }
        else
        {
            shield.SetActive(false);
        }

        //Bomb
        if (PlayerPrefs.GetInt(bombNamePPref) > 0)
        {
            bomb.SetActive(true);
            bombNbTxt.text = "" + PlayerPrefs.GetInt(bombNamePPref);
            haveUpgrade = true;
        }
        else {
            bomb.SetActive(false);
        }

        //Ally
        if (PlayerPrefs.GetInt(allyNamePPref) > 0)
        {
            ally.SetActive(true);
            allyNbTxt.text = "" + PlayerPrefs.GetInt(allyNamePPref);
            haveUpgrade = true;

        }
        else
        {
            ally.SetActive(false);
        }

        //Speed
        if (PlayerPrefs.GetInt(speedNamePPref) > 0)
        {
            speed.SetActive(true);
            speedNbTxt.text = "" + PlayerPrefs.GetInt(speedNamePPref);
            haveUpgrade = true;
        }
        else
        {
            speed.SetActive(false);
        }

        //Random Bonus
        if (PlayerPrefs.GetInt(randBonusNamePPref) > 0)
        {
            randomBonus.SetActive(true);
            randBonusNbTxt.text = "" + PlayerPrefs.GetInt(randBonusNamePPref);
            haveUpgrade = true;
        }
        else
        {
            randomBonus.SetActive(false);
        }

        return haveUpgrade;
    }

    public void UseShield() {

        if(PlayerPrefs.GetInt(shieldNamePPref)>0 && !LifeDisplay.Instance.shieldIsActive && shieldIsActive == false) {
            shieldIsActive = true;
            shield.GetComponent<Button>().interactable = false;
            SoundManager.Instance.PlaySelectSound();
            shieldNbTxt.text = "" + (PlayerPrefs.GetInt(shieldNamePPref) - 1);
            PlayerPrefs.SetInt(shieldNamePPref, PlayerPrefs.GetInt(shieldNamePPref) - 1);

            LifeDisplay.Instance.shield.SetActive(true);
            LifeDisplay.Instance.shieldIsActive = true;

            SetUpgradeMenu();
        }
    }

    public void UseBomb() {

        if (PlayerPrefs.GetInt(bombNamePPref) > 0)
        {
            SoundManager.Instance.PlaySelectSound();
            Vector3 spawnPos = Random.onUnitSphere * 10.5f;            
            GameObject _explodeObj = Instantiate(bonusObj[0], spawnPos, Random.rotation);
            _explodeObj.transform.parent = bonusParent.transform;
            bombNbTxt.text = "" + (PlayerPrefs.GetInt(bombNamePPref) - 1);
            PlayerPrefs.SetInt(bombNamePPref, PlayerPrefs.GetInt(bombNamePPref) - 1);
            SetUpgradeMenu();

        }
    }

    public void UseAlly()
    {
        if (PlayerPrefs.GetInt(allyNamePPref) > 0 && !allyIsActive)
        {
            allyIsActive = true;
            SoundManager.Instance.PlaySelectSound();
            ally.GetComponent<Button>().interactable = false;

            allyNbTxt.text = "" + (PlayerPrefs.GetInt(allyNamePPref) - 1);
            PlayerPrefs.SetInt(allyNamePPref, PlayerPrefs.GetInt(allyNamePPref) - 1);                  
            allyObj.SetActive(true);
            SetUpgradeMenu();
        }            
    }    

    public void UseRandomBonus() {

        if (PlayerPrefs.GetInt(randBonusNamePPref) > 0)
        {
            SoundManager.Instance.PlaySelectSound();
            int _bonusTypeResult = Random.Range(0, bonusObj.Count);
            Vector3 spawnPos = Random.onUnitSphere * 10.5f;
            GameObject _obj = Instantiate(bonusObj[_bonusTypeResult], spawnPos, Random.rotation);
            _obj.transform.parent = bonusParent.transform;
            randBonusNbTxt.text = "" + (PlayerPrefs.GetInt(randBonusNamePPref) - 1);
            PlayerPrefs.SetInt(randBonusNamePPref, PlayerPrefs.GetInt(randBonusNamePPref) - 1);
            SetUpgradeMenu();
        }

    }

    public void UseSpeed() {

        if (PlayerPrefs.GetInt(speedNamePPref) > 0 && !speedIsActive)
        {
            speedIsActive = true;
            SoundManager.Instance.PlaySelectSound();
            speed.GetComponent<Button>().interactable = false;
            speedNbTxt.text = "" + (PlayerPrefs.GetInt(speedNamePPref) - 1);
            PlayerPrefs.SetInt(speedNamePPref, PlayerPrefs.GetInt(speedNamePPref) - 1);
            
            mover.GetComponent<Movement>().StartSpeedUpgrade();
            SetUpgradeMenu();
        }

    }
}
