/*
 * A collectible pickup whose bool flags choose its effect. Entering a "BonusDisplayDetect" trigger
 * shows a localized description and the pickup's colour in a shared UI panel, which is cleared on
 * exit. When a "Getter" touches it and the effect is currently useful, isTake is set. Update then
 * pulls the pickup toward that object until it is within distTake. On arrival it re-checks the
 * condition, applies the effect through LifeDisplay or the Getter, bumps a PlayerPrefs use
 * counter, decrements BonusManager's count and destroys itself. A halo blinks every second
 * throughout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Bonus : MonoBehaviour
{
    public bool halfLifeBonus;
    public bool lifeBonus;
    public bool shotBonus;
    public bool bombBonus;
    public bool speedBonus;
    public bool pointBonus;
    public bool randShotBonus;

    /// <summary>
    /// Set once a Getter accepts the pickup. While it is true, Update moves the pickup each frame,
    /// and Update can clear it if no effect applies on arrival.
    /// </summary>
    private bool isTake;

    /// <summary>
    /// The Getter object that accepted the pickup; it is both the move target and the receiver of
    /// the effect.
    /// </summary>
    private GameObject player;

    public float speed;
    /// <summary>
    /// Distance below which the pickup counts as reached; speed is in units per second.
    /// </summary>
    public float distTake;

    public float speedBonusTime;
    public float shotBonusTime;
    public float pointBonusTime;
    public float randShotBonusTime;

    private GameObject shooter;

    private Text displayEffectTxt;

    private GameObject bonusDisplayBackground;

    // Start is called before the first frame update
    void Start()
    {
        isTake = false;
        StartCoroutine(BlinkHalo());
        // These tag lookups run once at Start, so objects tagged "Shooter", "BonusEffectTxt" and
        // "BonusEffectBackground" must exist in the scene by then.
        shooter = GameObject.FindGameObjectWithTag("Shooter");
        displayEffectTxt = GameObject.FindGameObjectWithTag("BonusEffectTxt").GetComponent<Text>();
        bonusDisplayBackground = GameObject.FindGameObjectWithTag("BonusEffectBackground");
    }

    private void OnTriggerEnter(Collider col)
    {
        if(col.tag == "BonusDisplayDetect")
        {
            // Language 0 gives English text and 1 gives French; any other value leaves the text as
            // it was. The if blocks are independent, so when several flags are set, the last
            // matching one wins.
            if (LanguageManager.Instance.language == 0)
            {
                if (lifeBonus)
                {
                    displayEffectTxt.text = "Give 1 life";
                }
                if (halfLifeBonus)
                {
                    displayEffectTxt.text = "Give a half life";
                }
                if (shotBonus)
                {
                    displayEffectTxt.text = "Shot x3";
                }
                if (bombBonus)
                {
                    displayEffectTxt.text = "Give 1 bomb";
                }
                if (speedBonus)
                {
                    displayEffectTxt.text = "Freeze time";
                }
                if (pointBonus)
                {
                    displayEffectTxt.text = "Score magnet";
                }
                if (randShotBonus)
                {
                    displayEffectTxt.text = "Random shooting effect";
                }
            }

            if (LanguageManager.Instance.language == 1)
            {
                if (lifeBonus)
                {
                    displayEffectTxt.text = "Donne une vie";
                }
                if (halfLifeBonus)
                {
                    displayEffectTxt.text = "Donne une demi vie";
                }
                if (shotBonus)
                {
                    displayEffectTxt.text = "Tir x3";
                }
                if (bombBonus)
                {
                    displayEffectTxt.text = "Donne une bombe";
                }
                if (speedBonus)
                {
                    displayEffectTxt.text = "Gêle le temps";
                }
                if (pointBonus)
                {
                    displayEffectTxt.text = "Aimant à score";
                }
                if (randShotBonus)
                {
                    displayEffectTxt.text = "Effet de tir aléatoire";
                }
            }

            // The panel background takes the pickup's material colour.
            bonusDisplayBackground.GetComponent<Image>().color = this.gameObject.GetComponent<Renderer>().material.color;
        }

        if (col.tag == "Getter")
        {
            player = col.gameObject;
            // Each check accepts the pickup only when its effect can apply now. For example, a
            // life needs currentLife below startLife, and a bomb needs fewer than 3 bombs. If no
            // check passes, isTake keeps its previous value.
            if (lifeBonus && LifeDisplay.Instance.currentLife < LifeDisplay.Instance.startLife)
            {
                isTake = true;
                    
            }
            if (halfLifeBonus && LifeDisplay.Instance.currentLife < LifeDisplay.Instance.startLife)
            {
                isTake = true;
            }

            if (shotBonus && !shooter.GetComponent<Shoot>().shootingBonusActive)
            {
                isTake = true;
            }

            if (bombBonus && shooter.GetComponent<Bomb>().currentBomb < 3)
            {
                isTake = true;
            }

            if (speedBonus && !Movement.Instance.boostOn) {
                isTake = true;

            }

            if (pointBonus && !player.GetComponent<Getter>().pointBonusIsActive)
            {
                isTake = true;

            }

            if (randShotBonus && !player.GetComponent<Getter>().randShotBonusIsActive)
            {
                isTake = true;

            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.tag == "BonusDisplayDetect")
        {
            displayEffectTxt.text = string.Empty;
            // An all-zero Vector4 converts to a fully transparent colour.
            bonusDisplayBackground.GetComponent<Image>().color = new Vector4(0, 0, 0, 0);
        }
    }

    /// <summary>
    /// Finds the component named "Halo" by string and flips it on and off every second for as long
    /// as the object lives.
    /// </summary>
    public IEnumerator BlinkHalo()
    {
        while (true)
        {
            
            (GetComponent("Halo") as Behaviour).enabled = true;
            yield return (new WaitForSeconds(1f));
            (GetComponent("Halo") as Behaviour).enabled = false;
            yield return (new WaitForSeconds(1f));
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isTake)
        {
            // Clears the description panel every frame while the pickup travels.
            displayEffectTxt.text = string.Empty;
            bonusDisplayBackground.GetComponent<Image>().color = new Vector4(0, 0, 0, 0);

            // MoveTowards never overshoots. With speed 10 and a 0.02 s frame, the pickup moves at
            // most 0.2 units toward the player.
            this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position,player.transform.position, Time.deltaTime * speed);

            if (Vector3.Distance(this.gameObject.transform.position, player.transform.position) < distTake)
            {
                

                // Conditions are re-checked on arrival in a fixed order: life, half life, speed,
                // shot, bomb, point, random shot. Only the first that still holds is applied, so
                // changes during travel are taken into account.
                if (lifeBonus && LifeDisplay.Instance.currentLife < LifeDisplay.Instance.startLife)
                {

                    // One counter per pickup colour name tracks uses; a missing key reads as 0.
                    PlayerPrefs.SetInt("PinkUse", PlayerPrefs.GetInt("PinkUse") + 1);


                    // rmvBonus keeps BonusManager's live count in step before the object is
                    // destroyed.
                    BonusManager.Instance.rmvBonus();
                    LifeDisplay.Instance.ChangeLife(1);
                    SoundManager.Instance.PlayLifeBonusSound();
                    Destroy(this.gameObject);
                    
                }

                else if (halfLifeBonus && LifeDisplay.Instance.currentLife < LifeDisplay.Instance.startLife)
                {
                    PlayerPrefs.SetInt("RedUse", PlayerPrefs.GetInt("RedUse") + 1);
           

                    BonusManager.Instance.rmvBonus();
                    LifeDisplay.Instance.GetHalfHeart();
                    SoundManager.Instance.PlayLifeBonusSound();
                    Destroy(this.gameObject);

                }

                else if (speedBonus && !Movement.Instance.boostOn) {
                    BonusManager.Instance.rmvBonus();

                    PlayerPrefs.SetInt("GreenUse", PlayerPrefs.GetInt("GreenUse") + 1);

                    player.GetComponent<Getter>().GetSpeedBonus(speedBonusTime);
                    Destroy(this.gameObject);

                }

                else if (shotBonus && !shooter.GetComponent<Shoot>().shootingBonusActive)
                {

                    BonusManager.Instance.rmvBonus();

                    PlayerPrefs.SetInt("BlueUse", PlayerPrefs.GetInt("BlueUse") + 1);

                    player.GetComponent<Getter>().GetShotBonus(shotBonusTime);
                    Destroy(this.gameObject);

                }

                else if (bombBonus && shooter.GetComponent<Bomb>().currentBomb < 3)
                {

                    BonusManager.Instance.rmvBonus();
                    PlayerPrefs.SetInt("YellowUse", PlayerPrefs.GetInt("YellowUse") + 1);

                    player.GetComponent<Getter>().GetBombBonus();
                    Destroy(this.gameObject);

                }

                else if (pointBonus && !player.GetComponent<Getter>().pointBonusIsActive)
                {

                    BonusManager.Instance.rmvBonus();

                    PlayerPrefs.SetInt("OrangeUse", PlayerPrefs.GetInt("OrangeUse") + 1);


                    player.GetComponent<Getter>().GetPointBonus(pointBonusTime);
                    Destroy(this.gameObject);

                }

                else if (randShotBonus && !player.GetComponent<Getter>().randShotBonusIsActive)
                {

                    BonusManager.Instance.rmvBonus();

                    PlayerPrefs.SetInt("VioletUse", PlayerPrefs.GetInt("VioletUse") + 1);

                    player.GetComponent<Getter>().GetRandomShotBonus(randShotBonusTime);
                    Destroy(this.gameObject);

                }
                else
                {
                    // If no effect applies any more, the pickup stops where it is, and a later
                    // Getter trigger can accept it again.
                    isTake = false;
                }

                

            }
        }
    }
}
