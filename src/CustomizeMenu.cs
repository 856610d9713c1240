/*
 * Runs a shop screen where the player browses ships, planets, music tracks and per-ship colors,
 * buys them with diamonds, equips them, and wins random ones through paid or ad-rewarded
 * lotteries. Start loads or creates the unlock flags, selections and diamond count in PlayerPrefs
 * and mirrors them in in-memory lists, which later methods update together with the matching key.
 * Each category has a committed index (selected…) and a browsing index (take…): Next and Previous
 * move the browsing index and redraw the carousel panel, Select commits it and notifies SetCustom,
 * and Unlock spends diamonds on it. Purchases end with CheckAllListUnlock, which hides the lottery
 * buttons of categories with nothing left to win. Lottery wins call it once their category is
 * complete. Colors are tracked per ship, and the color carousel works on the committed ship rather
 * than the browsed one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class CustomizeMenu : MonoBehaviour {

    //Referencement du script pour le rendre facilement accessible
    private static CustomizeMenu _instance;
    /// <summary>
    /// Set once in Awake by the first instance, so other scripts can reach the shop through
    /// CustomizeMenu.Instance.
    /// </summary>
    public static CustomizeMenu Instance { get { return _instance; } }


    //Référence aux objets visuel
    public Text diamondTxt;
    /// <summary>
    /// Running diamond balance; every change in this class also rewrites diamondTxt and the
    /// "DiamondAmount" key so the label, the field and the saved value stay equal.
    /// </summary>
    [HideInInspector]
    public int diamondAmount;

    public GameObject lockSpriteShip;
    public GameObject lockSpritePlanet;
    public GameObject lockSpriteMusic;
    public GameObject lockSpriteColor;


    [Space(20)]
    public Text priceShipTxt;
    public Text pricePlanetTxt;
    public Text priceMusicTxt;
    public Text priceColorTxt;

    [Space(10)]
    public GameObject priceShipObj;
    public GameObject pricePlanetObj;
    public GameObject priceMusicObj;
    public GameObject priceColorObj;


    /// <summary>
    /// Committed choices, read from and written to the "SelectShip", "SelectPlanet" and
    /// "SelectMusic" keys; only the Select methods change them after Start.
    /// </summary>
    private int selectedShipIndex;
    private int selectedPlanetIndex;
    private int selectedMusicIndex;

    /// <summary>
    /// Indices currently shown in each carousel while browsing; they start equal to the committed
    /// ones and drift with Next/Previous until Select copies them back.
    /// </summary>
    private int takeShipIndex;
    private int takePlanetIndex;
    private int takeMusicIndex;
    private int takeColorIndex;



    [Space(30)][Header("Ship")]
    public Image currentShip;
    public Image selectedShip;
    public Image selectionShip;
    [Space(10)]
    public Text nameSelectedShip;
    public Text nameSelectionShip;
    public Text numberShip;
    [Space(10)]
    public GameObject unlockShipButton;
    public GameObject selectShipButton;

    [Space(20)][Header("Planet")]
    public Image currentPlanet;
    public Image selectedPlanet;
    public Image selectionPlanet;
    [Space(10)]
    public Text nameSelectedPlanet;
    public Text nameSelectionPlanet;
    public Text numberPlanet;
    [Space(10)]
    public GameObject unlockPlanetButton;
    public GameObject selectPlanetButton;

    [Space(20)][Header("Music")]
    public Image currentMusic;
    public Image selectedMusic;
    public Image selectionMusic;
    [Space(10)]
    public Text nameSelectedMusic;
    public Text nameSelectionMusic;
    public Text numberMusic;
    [Space(10)]
    public GameObject unlockMusicButton;
    public GameObject selectMusicButton;

    [Space(20)][Header("Color")]
    public Image currentColor;
    public Image selectedColor;
    public Image selectionColor;
    [Space(10)]
    public Text nameSelectionColor;
    public Text numberColor;
    [Space(10)]
    public GameObject unlockColorButton;
    public GameObject selectColorButton;

    [Space(10)]
    public GameObject colorShipButton;
    public Image colorShipImg;

    [Space(10)]
    public int lotteryAllPrice;
    public int lotteryShipPrice;
    public int lotteryPlanetPrice;
    public int lotteryMusicPrice;
    public int lotteryColorPrice;

    [Space(10)]
    public bool maj;
    public bool giveMoney;

    public GameObject lotteryAllButton;
    public GameObject lotteryShipButton;
    public GameObject lotteryPlanetButton;
    public GameObject lotteryMusicButton;
    public GameObject lotteryColorButton;

    /// <summary>
    /// Cached results of CheckListUnlockedAllObject; they start true and are set to false as soon
    /// as a locked item is found.
    /// </summary>
    private bool allShipUnlocked = true;
    private bool allPlanetUnlocked = true;
    private bool allMusicUnlocked = true;
    private bool allColorUnlocked = true;


    //Référence aux listes des sprites à utliser
    [Space(10)]
    public List<Sprite> shipSprite = new List<Sprite>();
    /// <summary>
    /// Each sprite list sets how many items its category has; the sprite's name is shown as the
    /// item's name once it is unlocked.
    /// </summary>
    [Space(10)]
    public List<Sprite> planetSprite = new List<Sprite>();
    [Space(10)]
    public List<Sprite> musicSprite = new List<Sprite>();
    [Space(10)]
    public List<Sprite> colorSprite = new List<Sprite>();

    //References aux listes des couts de chaque vaisseaux,planetes,musiques et couleurs à utiliser
    [Space(20)]
    public List<int> shipPrice = new List<int>();
    /// <summary>
    /// Price lists are read with the same index as the matching sprite list, so each needs at least
    /// as many entries as its sprite list.
    /// </summary>
    [Space(10)]
    public List<int> planetPrice = new List<int>();
    [Space(10)]
    public List<int> musicPrice = new List<int>();
    [Space(10)]
    public List<int> colorPrice = new List<int>();


    /// <summary>
    /// In-memory copies of the "ShipUnlock", "PlanetUnlock" and "MusicUnlock" keys, one entry per
    /// sprite, filled in sprite order by Start.
    /// </summary>
    private List<bool> unlockedShip = new List<bool>();
    private List<bool> unlockedPlanet = new List<bool>();
    private List<bool> unlockedMusic = new List<bool>();
    /// <summary>
    /// One inner list per ship, each with one flag per color sprite, so unlockedColor[ship][color]
    /// mirrors the key "ColorUnlock" + ship + "0" + color.
    /// </summary>
    private List<List<bool>> unlockedColor = new List<List<bool>>();
    /// <summary>
    /// Saved color choice per ship, read from "SelectColor" + ship in Start; the color panel and
    /// SelectShip look it up by ship index.
    /// </summary>
    private List<int> selectedColorIndex = new List<int>();


    /// <summary>
    /// Keeps a single shop: the first instance registers itself and any later one destroys its own
    /// GameObject before its Start can run.
    /// </summary>
    void Awake()
    {
        if (_instance == null) _instance = this;
        else { Destroy(transform.gameObject); return; }
    }

    void Start () {
        // Unity Ads is initialized here so that RequestAddToLottery can later show a rewarded
        // video.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");



        // A missing "CustomCreate" key marks a first launch; in that case or when maj is set,
        // defaults are written for any key that does not exist yet.
        if (!PlayerPrefs.HasKey("CustomCreate") || maj)
        {
            PlayerPrefs.SetInt("CustomCreate", 0);
            // Only a real first launch resets the selections and balance to zero; with maj set,
            // the player's saved values are kept.
            if (!maj)
            {
                PlayerPrefs.SetInt("SelectShip", 0);
                PlayerPrefs.SetInt("SelectPlanet", 0);
                PlayerPrefs.SetInt("SelectMusic", 0);
                PlayerPrefs.SetInt("DiamondAmount", 0);
            }

            // Ship unlocks and the color unlocks of every ship are created in the same loop, so
            // unlockedColor gets exactly one inner list per ship sprite.
            for (int i = 0; i < shipSprite.Count; i++)
            {
                if (!maj)
                {
                    PlayerPrefs.SetInt("SelectColor" + i, 0);
                }

                // On creation the first item of each category is the free one: index 0 is written
                // as unlocked and every other missing index as locked.
                if (!PlayerPrefs.HasKey("ShipUnlock" + i))
                {
                    if (i == 0)
                    {
                        PlayerPrefs.SetInt("ShipUnlock" + i, 1);
                        unlockedShip.Add(true);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ShipUnlock" + i, 0);
                        unlockedShip.Add(false);
                    }
                }
                else
                {
                    unlockedShip.Add(PlayerPrefs.GetInt("ShipUnlock" + i) != 0);
                }

                

                // Color 0 starts unlocked for every ship; for ship 2 and color 5 the key built
                // below is "ColorUnlock205".
                List<bool> tempListColor = new List<bool>();

                for (int j = 0; j < colorSprite.Count; j++)
                {            
                    // The same key string is built for reading and writing; changing how it is
                    // formed would orphan every saved color unlock.
                    if (!PlayerPrefs.HasKey("ColorUnlock" + i + "0" + j))
                    {
                        if (j == 0)
                        {
                            PlayerPrefs.SetInt("ColorUnlock" + i + "0" + j, 1);
                            tempListColor.Add(true);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("ColorUnlock" + i + "0" + j, 0);
                            tempListColor.Add(false);
                        }
                    }
                    else
                    {
                        tempListColor.Add(PlayerPrefs.GetInt("ColorUnlock" + i + "0" + j) != 0);
                    }
                }


                unlockedColor.Add(tempListColor); 
            }

            // Planets and music follow the same rule as ships: missing keys become unlocked at
            // index 0 and locked elsewhere, existing keys are read as non-zero equals unlocked.
            for (int i = 0; i < planetSprite.Count; i++)
            {
                if (!PlayerPrefs.HasKey("PlanetUnlock" + i))
                {
                    if (i == 0)
                    {
                        PlayerPrefs.SetInt("PlanetUnlock" + i, 1);
                        unlockedPlanet.Add(true);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("PlanetUnlock" + i, 0);
                        unlockedPlanet.Add(false);
                    }
                }
                else
                {
                    unlockedPlanet.Add(PlayerPrefs.GetInt("PlanetUnlock" + i) != 0);
                }

            }
            for (int i = 0; i < musicSprite.Count; i++)
            {
                if (!PlayerPrefs.HasKey("MusicUnlock" + i))
                {
                    if (i == 0)
                    {
                        PlayerPrefs.SetInt("MusicUnlock" + i, 1);
                        unlockedMusic.Add(true);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("MusicUnlock" + i, 0);
                        unlockedMusic.Add(false);
                    }
                }
                else
                {
                    unlockedMusic.Add(PlayerPrefs.GetInt("MusicUnlock" + i) != 0);
                }
            }

            // The "All…Unlock" flags are reset here and set again to 1 by CheckAllListUnlock at
            // the end of Start for any category that is already complete.
            PlayerPrefs.SetInt("AllShipUnlock", 0);
            PlayerPrefs.SetInt("AllPlanetUnlock", 0);
            PlayerPrefs.SetInt("AllMusicUnlock", 0);
            PlayerPrefs.SetInt("AllColorUnlock", 0);
            PlayerPrefs.SetInt("AllAllUnlock", 0);

        }
        else
        {
            // On later launches any key that is missing, including index 0, is written as locked;
            // this covers items added to the sprite lists after the first launch.
            for (int i = 0; i < shipSprite.Count; i++)
            {
                if (PlayerPrefs.HasKey("ShipUnlock" + i))
                {
                    if (PlayerPrefs.GetInt("ShipUnlock" + i) == 0)
                    {
                        unlockedShip.Add(false);
                    }
                    else
                    {
                        unlockedShip.Add(true);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("ShipUnlock" + i, 0);
                    unlockedShip.Add(false);
                }

                List<bool> tempListColor = new List<bool>();

                for (int j = 0; j < colorSprite.Count; j++)
                {
                    // Same per-ship color key as in the creation branch, so a missing color of an
                    // existing ship becomes locked rather than free.
                    if (PlayerPrefs.HasKey("ColorUnlock" + i + "0" + j))
                    {
                        if (PlayerPrefs.GetInt("ColorUnlock" + i + "0" + j) == 0)
                        {
                            tempListColor.Add(false);
                        }
                        else
                        {
                            tempListColor.Add(true);
                        }
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ColorUnlock" + i + "0" + j, 0);
                        tempListColor.Add(false);
                    }
                }

                unlockedColor.Add(tempListColor);

            }

            for (int i = 0; i < planetSprite.Count; i++)
            {
                if (PlayerPrefs.HasKey("PlanetUnlock" + i))
                {
                    if (PlayerPrefs.GetInt("PlanetUnlock" + i) == 0)
                    {
                        unlockedPlanet.Add(false);
                    }
                    else
                    {
                        unlockedPlanet.Add(true);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("PlanetUnlock" + i, 0);
                    unlockedPlanet.Add(false);
                }

            }
            for (int i = 0; i < musicSprite.Count; i++)
            {
                if (PlayerPrefs.HasKey("MusicUnlock" + i))
                {
                    if (PlayerPrefs.GetInt("MusicUnlock" + i) == 0)
                    {
                        unlockedMusic.Add(false);
                    }
                    else
                    {
                        unlockedMusic.Add(true);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("MusicUnlock" + i, 0);
                    unlockedMusic.Add(false);
                }
            }
        }
        // GetInt returns 0 for a missing key, so these fall back to the first item; the values are
        // used as list indices below and must be within range.
        selectedShipIndex = PlayerPrefs.GetInt("SelectShip");
        selectedPlanetIndex = PlayerPrefs.GetInt("SelectPlanet");
        selectedMusicIndex = PlayerPrefs.GetInt("SelectMusic");

        for (int i = 0; i < shipSprite.Count; i++)
        {
            selectedColorIndex.Add(PlayerPrefs.GetInt("SelectColor" + i));
        }

        // Browsing starts on the committed items so the carousels open on what the player has
        // equipped.
        takeShipIndex = selectedShipIndex;
        takePlanetIndex = selectedPlanetIndex;
        takeMusicIndex = selectedMusicIndex;
        // The color carousel opens on the color saved for the committed ship, not on a global
        // color.
        takeColorIndex = selectedColorIndex[selectedShipIndex];

        // The same sprite fills the current, selected and selection images so the three views
        // agree before any browsing.
        Sprite toSetSprite = shipSprite[selectedShipIndex];
        currentShip.sprite = toSetSprite;
        selectedShip.sprite = toSetSprite;
        selectionShip.sprite = toSetSprite;
        nameSelectedShip.text = toSetSprite.name;
        nameSelectionShip.text = toSetSprite.name;


        toSetSprite = planetSprite[selectedPlanetIndex];
        currentPlanet.sprite = toSetSprite;
        selectedPlanet.sprite = toSetSprite;
        selectionPlanet.sprite = toSetSprite;
        nameSelectedPlanet.text = toSetSprite.name;
        nameSelectionPlanet.text = toSetSprite.name;

        toSetSprite = musicSprite[selectedMusicIndex];
        currentMusic.sprite = toSetSprite;
        selectedMusic.sprite = toSetSprite;
        selectionMusic.sprite = toSetSprite;
        nameSelectedMusic.text = toSetSprite.name;
        nameSelectionMusic.text = toSetSprite.name;


        // The color sprite is also copied to colorShipImg, the image on the button that opens the
        // color panel for the equipped ship.
        toSetSprite = colorSprite[takeColorIndex];
        currentColor.sprite = toSetSprite;
        selectedColor.sprite = toSetSprite;
        selectionColor.sprite = toSetSprite;
        colorShipImg.sprite = toSetSprite;
        nameSelectionColor.text = toSetSprite.name;
        // Counters must be drawn after all four take indices are set, because SetNumers reads
        // every one of them.
        SetNumers();


        // The balance is loaded last and then CheckAllListUnlock hides any lottery button whose
        // category is already fully unlocked.
        diamondAmount = PlayerPrefs.GetInt("DiamondAmount");
        diamondTxt.text = "" + diamondAmount;
        CheckAllListUnlock();
    }

 

    /// <summary>
    /// Shows each browsing position as one-based over the list size: with takeShipIndex 0 and five
    /// ship sprites, numberShip reads "1/5".
    /// </summary>
    public void SetNumers()
    {
        numberShip.text = "" + (takeShipIndex + 1) + "/" + shipSprite.Count;
        numberPlanet.text = "" + (takePlanetIndex + 1) + "/" + planetSprite.Count;
        numberMusic.text = "" + (takeMusicIndex + 1) + "/" + musicSprite.Count;
        numberColor.text = "" + (takeColorIndex + 1) + "/" + colorSprite.Count;
    }


    /// <summary>
    /// Does not compare against the balance; the unlock and lottery methods make that comparison
    /// before they subtract.
    /// </summary>
    public void RemoveDiamond(int nb)
    {
        diamondAmount = diamondAmount - nb;
        diamondTxt.text = "" + diamondAmount;
        PlayerPrefs.SetInt("DiamondAmount", diamondAmount);
    }

    /// <summary>
    /// Adds to the balance and saves it at once, so the credit survives even if the app closes
    /// before the next save.
    /// </summary>
    public void AddDiamond(int nb)
    {
        diamondAmount = diamondAmount + nb;
        diamondTxt.text = "" + diamondAmount;
        PlayerPrefs.SetInt("DiamondAmount", diamondAmount);
    }



    //---SHIP BUTTON---


    public void NextShip()
    {
        // Wraps forward: with four ships, index 3 becomes 4, which is above Count - 1, so it goes
        // back to 0.
        takeShipIndex++;

        // The wrap keeps takeShipIndex inside shipSprite, since SetSelectionShip indexes
        // unlockedShip and shipPrice with it.
        if(takeShipIndex > shipSprite.Count - 1)
        {
            takeShipIndex = 0;
        }
        SetSelectionShip();
    }

    /// <summary>
    /// Wraps backward: from index 0 it goes to the last ship, so the carousel cycles in both
    /// directions.
    /// </summary>
    public void PreviousShip()
    {
        takeShipIndex--;
        if(takeShipIndex < 0)
        {
            takeShipIndex = shipSprite.Count - 1;
        }
        SetSelectionShip();
    }


    /// <summary>
    /// Redraws the ship panel for takeShipIndex: a locked ship shows its sprite under the lock
    /// overlay with "???" and its price, an owned one shows its name and a select button.
    /// </summary>
    void SetSelectionShip()
    {
        SetNumers();
        // The sprite is shown even when locked; only the name is hidden and the unlock button with
        // the price is offered.
        if (!unlockedShip[takeShipIndex])
        {
            selectionShip.sprite = shipSprite[takeShipIndex];
            lockSpriteShip.SetActive(true);
            nameSelectionShip.text = "???";
            selectShipButton.SetActive(false);
            unlockShipButton.SetActive(true);
            colorShipButton.SetActive(false);
            priceShipObj.SetActive(true);
            priceShipTxt.text = "" + shipPrice[takeShipIndex];
        }
        else
        {
            lockSpriteShip.SetActive(false);
            selectionShip.sprite = shipSprite[takeShipIndex];
            nameSelectionShip.text = shipSprite[takeShipIndex].name;
            selectShipButton.SetActive(true);
            unlockShipButton.SetActive(false);
            priceShipObj.SetActive(false);
            // For the equipped ship, the select button gives way to the color button, since colors
            // can only be changed for the committed ship.
            if(takeShipIndex == selectedShipIndex)
            {
                selectShipButton.SetActive(false);
                colorShipButton.SetActive(true);
            }
            else
            {
                selectShipButton.SetActive(true);
                colorShipButton.SetActive(false);
            }
 
        }
      

    }



    /// <summary>
    /// Commits the browsed ship only if it is owned; a locked ship leaves every field and key
    /// unchanged.
    /// </summary>
    public void SelectShip()
    {
        if (unlockedShip[takeShipIndex])
        {
             PlayerPrefs.SetInt("SelectShip", takeShipIndex);
            selectedShipIndex = takeShipIndex;
            currentShip.sprite = selectionShip.sprite;
            selectedShip.sprite = selectionShip.sprite;
            nameSelectedShip.text = nameSelectionShip.text;

            colorShipButton.SetActive(true);
            selectShipButton.SetActive(false);

            // Each ship keeps its own color, so switching ships loads that ship's saved color into
            // every color image and the color carousel.
            Sprite toSetSprite = colorSprite[selectedColorIndex[takeShipIndex]];
            colorShipImg.sprite = toSetSprite;
            currentColor.sprite = toSetSprite;
            selectedColor.sprite = toSetSprite;
            selectionColor.sprite = toSetSprite;
            nameSelectionColor.text = toSetSprite.name;
            // Both color buttons are hidden because the shown color is the ship's equipped one,
            // which is already owned and selected.
            unlockColorButton.SetActive(false);
            selectColorButton.SetActive(false);

            // The color carousel is moved to the new ship's color so the next NextColor or
            // PreviousColor starts from it.
            takeColorIndex = selectedColorIndex[takeShipIndex];

            // SetCustom is called only after the new index is saved in PlayerPrefs and the fields
            // are updated.
            SetCustom.Instance.ChangeShip();


        }
        else
        {

        }


    }

    /// <summary>
    /// Buys the browsed ship if the balance covers shipPrice[takeShipIndex]; otherwise only the
    /// locked sound plays.
    /// </summary>
    public void UnlockShip()
    {

        // Equal balance is enough: with 100 diamonds and a price of 100 the purchase goes through
        // and leaves 0.
        if (diamondAmount >= shipPrice[takeShipIndex])
        {
            // "ShipUnlockCount" is a running total of ship unlocks that is raised on every
            // purchase and every lottery win.
            PlayerPrefs.SetInt("ShipUnlockCount", PlayerPrefs.GetInt("ShipUnlockCount") + 1);
            diamondAmount = diamondAmount - shipPrice[takeShipIndex];
            diamondTxt.text = "" + diamondAmount;
            PlayerPrefs.SetInt("DiamondAmount", diamondAmount);
            unlockedShip[takeShipIndex] = true;
            PlayerPrefs.SetInt("ShipUnlock" + takeShipIndex, 1);
            selectShipButton.SetActive(true);
            unlockShipButton.SetActive(false);
            priceShipObj.SetActive(false);
            SoundManager.Instance.PlayBuySound();
            // The first argument is the category number also used by CheckListUnlockedAllObject (0
            // ship, 1 planet, 2 music); true marks a new unlock, while lotteries pass false for an
            // item already owned.
            UnlockObjectEffect.Instance.UnlockObject(0, shipSprite[takeShipIndex],true);
            selectionShip.sprite = shipSprite[takeShipIndex];
            nameSelectionShip.text = shipSprite[takeShipIndex].name;
            // A new ship brings colors that are still locked, so the color lottery is shown again
            // and the "AllColorUnlock" flag is cleared.
            lotteryColorButton.SetActive(true);
            allColorUnlocked = false;
            PlayerPrefs.SetInt("AllColorUnlock", 0);
            lockSpriteShip.SetActive(false);
            CheckAllListUnlock();
        }
        else
        {
            SoundManager.Instance.PlayLockedSound();
        }
        

    }

    //-----------------------------------





    //--PLANET BUTTON--

    public void NextPlanet()
    {
        // Same wrap rule as ships, bounded by planetSprite.Count.
        takePlanetIndex++;

        if (takePlanetIndex > planetSprite.Count - 1)
        {
            takePlanetIndex = 0;
        }
        SetSelectionPlanet();
    }

    public void PreviousPlanet()
    {
        takePlanetIndex--;

        if (takePlanetIndex < 0)
        {
            takePlanetIndex = planetSprite.Count - 1;
        }
        SetSelectionPlanet();
    }

    /// <summary>
    /// Mirrors SetSelectionShip for planets, without a color button; the select button is hidden
    /// for the planet already equipped.
    /// </summary>
    void SetSelectionPlanet()
    {
        SetNumers();
        if (!unlockedPlanet[takePlanetIndex])
        {
            lockSpritePlanet.SetActive(true);
            selectionPlanet.sprite = planetSprite[takePlanetIndex];
            nameSelectionPlanet.text = "???";
            selectPlanetButton.SetActive(false);
            unlockPlanetButton.SetActive(true);
            pricePlanetObj.SetActive(true);
            pricePlanetTxt.text = "" + planetPrice[takePlanetIndex];
        }
        else
        {
            lockSpritePlanet.SetActive(false);
            selectionPlanet.sprite = planetSprite[takePlanetIndex];
            nameSelectionPlanet.text = planetSprite[takePlanetIndex].name;
            selectPlanetButton.SetActive(true);
            unlockPlanetButton.SetActive(false);
            pricePlanetObj.SetActive(false);

            if (takePlanetIndex == selectedPlanetIndex)
            {
                selectPlanetButton.SetActive(false);
            }
            else
            {
                selectPlanetButton.SetActive(true);
            }
        }


    }



    /// <summary>
    /// Commits the browsed planet only if it is owned, saving the index before SetCustom is told to
    /// change planet.
    /// </summary>
    public void SelectPlanet()
    {    
        if (unlockedPlanet[takePlanetIndex])
        {
            PlayerPrefs.SetInt("SelectPlanet", takePlanetIndex);
            selectedPlanetIndex = takePlanetIndex;
            currentPlanet.sprite = selectionPlanet.sprite;
            selectedPlanet.sprite = selectionPlanet.sprite;
            nameSelectedPlanet.text = nameSelectionPlanet.text;
            selectPlanetButton.SetActive(false);

            SetCustom.Instance.ChangePlanet();
        }

    }


    /// <summary>
    /// Buys the browsed planet when the balance is at least planetPrice[takePlanetIndex], using the
    /// same steps as UnlockShip but with category 1.
    /// </summary>
    public void UnlockPlanet()
    {
        if (diamondAmount >= planetPrice[takePlanetIndex])
        {
            PlayerPrefs.SetInt("PlanetUnlockCount", PlayerPrefs.GetInt("PlanetUnlockCount") + 1);
            diamondAmount = diamondAmount - planetPrice[takePlanetIndex];
            diamondTxt.text = "" + diamondAmount;
            PlayerPrefs.SetInt("DiamondAmount", diamondAmount);
            unlockedPlanet[takePlanetIndex] = true;
            PlayerPrefs.SetInt("PlanetUnlock" + takePlanetIndex, 1);
            selectPlanetButton.SetActive(true);
            unlockPlanetButton.SetActive(false);
            pricePlanetObj.SetActive(false);
            SoundManager.Instance.PlayBuySound();
            UnlockObjectEffect.Instance.UnlockObject(1, planetSprite[takePlanetIndex],true);
            selectionPlanet.sprite = planetSprite[takePlanetIndex];
            nameSelectionPlanet.text = planetSprite[takePlanetIndex].name;
            lockSpritePlanet.SetActive(false);
            CheckAllListUnlock();
        }
        else
        SoundManager.Instance.PlayLockedSound();

        

    }
    //-----------------------------------

    //---MUSIC BUTTON---


    public void NextMusic()
    {
        // Same wrap rule as ships, bounded by musicSprite.Count.
        takeMusicIndex++;

        if (takeMusicIndex > musicSprite.Count - 1)
        {
            takeMusicIndex = 0;
        }
        SetSelectionMusic();
    }

    public void PreviousMusic()
    {
        takeMusicIndex--;

        if (takeMusicIndex < 0)
        {
            takeMusicIndex = musicSprite.Count - 1;
        }
        SetSelectionMusic();
    }

    /// <summary>
    /// Mirrors SetSelectionPlanet for music tracks, with the select button hidden for the track
    /// already equipped.
    /// </summary>
    void SetSelectionMusic()
    {
        SetNumers();
        if (!unlockedMusic[takeMusicIndex])
        {
            lockSpriteMusic.SetActive(true);
            selectionMusic.sprite = musicSprite[takeMusicIndex];
            nameSelectionMusic.text = "???";
            selectMusicButton.SetActive(false);
            unlockMusicButton.SetActive(true);
            priceMusicObj.SetActive(true);
            priceMusicTxt.text = "" + musicPrice[takeMusicIndex];
        }
        else
        {
            lockSpriteMusic.SetActive(false);
            selectionMusic.sprite = musicSprite[takeMusicIndex];
            nameSelectionMusic.text = musicSprite[takeMusicIndex].name;
            selectMusicButton.SetActive(true);
            unlockMusicButton.SetActive(false);
            priceMusicObj.SetActive(false);

            if (takeMusicIndex == selectedMusicIndex)
            {
                selectMusicButton.SetActive(false);
            }
            else
            {
                selectMusicButton.SetActive(true);
            }
        }


    }



    /// <summary>
    /// Commits the browsed track only if it is owned, then notifies SetCustom after the
    /// "SelectMusic" key is written.
    /// </summary>
    public void SelectMusic()
    {
        
        if (unlockedMusic[takeMusicIndex])
        {
            PlayerPrefs.SetInt("SelectMusic", takeMusicIndex);
            selectedMusicIndex = takeMusicIndex;
            currentMusic.sprite = selectionMusic.sprite;
            selectedMusic.sprite = selectionMusic.sprite;
            nameSelectedMusic.text = nameSelectionMusic.text;
            selectMusicButton.SetActive(false);

            SetCustom.Instance.ChangeMusic();
            
        }

    }





    /// <summary>
    /// Buys the browsed track when the balance covers musicPrice[takeMusicIndex], with category 2
    /// for the unlock effect.
    /// </summary>
    public void UnlockMusic()
    {
        if (diamondAmount >= musicPrice[takeMusicIndex])
        {
            PlayerPrefs.SetInt("MusicUnlockCount", PlayerPrefs.GetInt("MusicUnlockCount") + 1);
            diamondAmount = diamondAmount - musicPrice[takeMusicIndex];
            diamondTxt.text = "" + diamondAmount;
            PlayerPrefs.SetInt("DiamondAmount", diamondAmount);
            unlockedMusic[takeMusicIndex] = true;
            PlayerPrefs.SetInt("MusicUnlock" + takeMusicIndex, 1);
            selectMusicButton.SetActive(true);
            unlockMusicButton.SetActive(false);
            priceMusicObj.SetActive(false);
            SoundManager.Instance.PlayBuySound();
            UnlockObjectEffect.Instance.UnlockObject(2, musicSprite[takeMusicIndex],true);
            selectionMusic.sprite = musicSprite[takeMusicIndex];
            nameSelectionMusic.text = musicSprite[takeMusicIndex].name;
            lockSpriteMusic.SetActive(false);
            CheckAllListUnlock();
        }
        else
        {
            SoundManager.Instance.PlayLockedSound();
        }
            
    }
    //-----------------------------------

    //--COLOR BUTTON---


    public void NextColor()
    {
        // Wraps over colorSprite.Count; the same color indices apply to every ship, while their
        // unlock state differs per ship.
        takeColorIndex++;

        if (takeColorIndex > colorSprite.Count - 1)
        {
            takeColorIndex = 0;
        }
        SetSelectionColor();
    }

    public void PreviousColor()
    {
        takeColorIndex--;

        if (takeColorIndex < 0)
        {
            takeColorIndex = colorSprite.Count - 1;
        }
        SetSelectionColor();
    }

    /// <summary>
    /// Reads the unlock flags of selectedShipIndex, so the color panel always describes the
    /// equipped ship even while another ship is being browsed.
    /// </summary>
    void SetSelectionColor()
    {
        SetNumers();
        List<bool> temp = unlockedColor[selectedShipIndex];
        if (!temp[takeColorIndex])
        {
            lockSpriteColor.SetActive(true);
            selectionColor.sprite = colorSprite[takeColorIndex];
            nameSelectionColor.text = "???";
            selectColorButton.SetActive(false);
            unlockColorButton.SetActive(true);
            priceColorObj.SetActive(true);
            priceColorTxt.text = "" + colorPrice[takeColorIndex];
        }
        else
        {
            lockSpriteColor.SetActive(false);
            selectionColor.sprite = colorSprite[takeColorIndex];
            nameSelectionColor.text = colorSprite[takeColorIndex].name;
            selectColorButton.SetActive(true);
            unlockColorButton.SetActive(false);
            priceColorObj.SetActive(false);

            // The select button is hidden for the color already saved for the equipped ship.
            if (takeColorIndex == selectedColorIndex[selectedShipIndex])
            {
                selectColorButton.SetActive(false);
            }
            else
            {
                selectColorButton.SetActive(true);
            }
        }


    }



    /// <summary>
    /// Saves the browsed color for the equipped ship under "SelectColor" + ship, provided that ship
    /// owns the color.
    /// </summary>
    public void SelectColor()
    {
        List<bool> temp = unlockedColor[selectedShipIndex];
        if (temp[takeColorIndex])
        {
            PlayerPrefs.SetInt("SelectColor" + selectedShipIndex, takeColorIndex);
            selectedColorIndex[selectedShipIndex] = takeColorIndex;
            currentColor.sprite = selectionColor.sprite;
            selectedColor.sprite = selectionColor.sprite;
            colorShipImg.sprite = selectionColor.sprite;
            selectColorButton.SetActive(false);

            SetCustom.Instance.ChangeColor();
        }

    }


    /// <summary>
    /// Buys the browsed color for the equipped ship; the price depends only on the color index, not
    /// on the ship.
    /// </summary>
    public void UnlockColor()
    {
        if (diamondAmount >= colorPrice[takeColorIndex])
        {

            PlayerPrefs.SetInt("ColorUnlockCount", PlayerPrefs.GetInt("ColorUnlockCount") + 1);
            diamondAmount = diamondAmount - colorPrice[takeColorIndex];
            diamondTxt.text = "" + diamondAmount;
            PlayerPrefs.SetInt("DiamondAmount", diamondAmount);
            // The inner list is a reference, so setting temp[takeColorIndex] already changes
            // unlockedColor; the assignment back stores the same list.
            List<bool> temp = unlockedColor[selectedShipIndex];
            temp[takeColorIndex] = true;
            unlockedColor[selectedShipIndex] = temp;
            // Written with the same key format as Start, e.g. ship 1 and color 3 gives
            // "ColorUnlock103".
            PlayerPrefs.SetInt("ColorUnlock" + selectedShipIndex + "0" + takeColorIndex, 1);
            selectColorButton.SetActive(true);
            unlockColorButton.SetActive(false);
            priceColorObj.SetActive(false);
            SoundManager.Instance.PlayBuySound();
            // The effect gets both the color and the equipped ship's sprite, since a color is won
            // for one ship.
            UnlockObjectEffect.Instance.UnlockColor(colorSprite[takeColorIndex], shipSprite[selectedShipIndex],true);
            selectionColor.sprite = colorSprite[takeColorIndex];
            nameSelectionColor.text = colorSprite[takeColorIndex].name;
            lockSpriteColor.SetActive(false);
            CheckAllListUnlock();
        }
        else
        {
            SoundManager.Instance.PlayLockedSound();
        }


            
    }

    
    /// <summary>
    /// Each of the four checks also updates its own category flag, PlayerPrefs key and lottery
    /// button as a side effect, so all four calls are needed; fullyUnlocked stays true only if
    /// every one of them returns true.
    /// </summary>
    public bool CheckAllListUnlock()
    {
        bool fullyUnlocked = CheckListUnlockedAllObject(0);
        fullyUnlocked &= CheckListUnlockedAllObject(1);
        fullyUnlocked &= CheckListUnlockedAllObject(2);
        fullyUnlocked &= CheckListUnlockedAllObject(3);

        // Reached only when all four categories report complete; then the combined lottery is
        // hidden and "AllAllUnlock" is saved as 1.
        if (fullyUnlocked)
        {
            lotteryAllButton.SetActive(false);
            PlayerPrefs.SetInt("AllAllUnlock", 1);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns whether one category is fully unlocked (0 ship, 1 planet, 2 music, 3 colors of owned
    /// ships) and, when it is, sets its flag, saves its "All…Unlock" key and hides its lottery
    /// button; it never shows a lottery button again.
    /// </summary>
    public bool CheckListUnlockedAllObject(int objType)
    {
        List<Sprite> tempSprite = null;
        List<bool> tempUnlocked = null;
        List<List<bool>> tempUnlockedColor = null;
        List<Sprite> tempSpriteColor = null;
        List<bool> tempUnlockedShip = null;

        // Any objType outside 0 to 3 leaves tempSprite null, and the loop below then throws on
        // tempSprite.Count.
        if (objType == 0)
        {
            tempSprite = shipSprite;
            tempUnlocked = unlockedShip;
        }
        if (objType == 1)
        {
            tempSprite = planetSprite;
            tempUnlocked = unlockedPlanet;
        }
        if (objType == 2)
        {
            tempSprite = musicSprite;
            tempUnlocked = unlockedMusic;
        }
        // Colors loop over ships, so tempSprite is the ship list and each owned ship's inner color
        // list is scanned in turn.
        if (objType == 3)
        {
            tempSpriteColor = colorSprite;
            tempSprite = shipSprite;
            tempUnlockedColor = unlockedColor;
            tempUnlockedShip = unlockedShip;
        }

        // tempBool turns false at the first locked item and stays false for the rest of the scan.
        bool tempBool = true;
        // With an empty sprite list the loop does not run, so categories 0 to 2 return false and
        // colors return true.
        for (int i = 0; i < tempSprite.Count; i++)
        {
            if (objType != 3)
            {

                if (!tempUnlocked[i])
                {
                    if (objType == 0)
                    {
                        allShipUnlocked = false;
                    }
                    if (objType == 1)
                    {
                        allPlanetUnlocked = false;
                    }
                    if (objType == 2)
                    {
                        allMusicUnlocked = false;
                    }
                    tempBool = false;
                }

                // Success is decided at the last index: for [true, false, true] the second item
                // clears tempBool, so the test fails at the end and the method returns false.
                if (tempUnlocked[i] && i == tempSprite.Count - 1 && tempBool)
                {
                    if (objType == 0)
                    {
                        allShipUnlocked = true;
                        PlayerPrefs.SetInt("AllShipUnlock", 1);
                        lotteryShipButton.SetActive(false);
                    }
                    if (objType == 1)
                    {
                        allPlanetUnlocked = true;
                        PlayerPrefs.SetInt("AllPlanetUnlock", 1);
                        lotteryPlanetButton.SetActive(false);
                    }
                    if (objType == 2)
                    {
                        allMusicUnlocked = true;
                        PlayerPrefs.SetInt("AllMusicUnlock", 1);
                        lotteryMusicButton.SetActive(false);
                    }
                    return true;

                }

            }
            else
            {
                // Ships the player does not own are skipped, so their locked colors never keep the
                // color category from counting as complete.
                if (tempUnlockedShip[i])
                {
                    tempUnlocked = tempUnlockedColor[i];

                    for (int j = 0; j < tempSpriteColor.Count; j++)
                    {


                        if (!tempUnlocked[j])
                        {

                            tempBool = false;
                            allColorUnlocked = false;
                        }
                    }
                }
            }

        }
        // For colors the verdict comes after the whole scan: every color of every owned ship must
        // be unlocked.
        if (objType == 3 && tempBool)
        {
            allColorUnlocked = true;
            PlayerPrefs.SetInt("AllColorUnlock", 1);
            lotteryColorButton.SetActive(false);
            return true;
        }
        // Also reached for categories 0 to 2 when any item is locked, in which case their flag was
        // set to false in the loop.
        return false;
    }

    /// <summary>
    /// With isAdd true no diamonds are taken; a rewarded video is requested and the draw happens in
    /// AddToUpgrade if it is watched to the end.
    /// </summary>
    public void LotteryAll(bool isAdd = false)
    {
        if (!isAdd)
        {
            if (diamondAmount >= lotteryAllPrice)
            {
                diamondAmount = diamondAmount - lotteryAllPrice;
                diamondTxt.text = "" + diamondAmount;
                PlayerPrefs.SetInt("DiamondAmount", diamondAmount);

                // Random.Range with integers excludes the upper bound, so rand is 0 to 5, each
                // equally likely.
                int rand = Random.Range(0, 6);

                // The weighting follows: 0 or 1 gives a ship (2 in 6), 2 a planet (1 in 6), 3
                // music (1 in 6), 4 or 5 a color (2 in 6).
                if (rand <= 1)
                {
                    LotteryShip(true);

                }
                else if (rand == 2)
                {
                    LotteryPlanet(true);
                }
                else if (rand == 3)
                {
                    LotteryMusic(true);
                }
                else if (rand >= 4)
                {
                    LotteryColor(true);
                }
                // Run after any draw so the combined lottery button is hidden once the last item
                // is won.
                CheckAllListUnlock();
            }
            else
            {
                SoundManager.Instance.PlayLockedSound();
            }
        }
        else
        {
            RequestAddToLottery();
        }
     
    }

    /// <summary>
    /// The callback is set before Show so the result of this rewarded video reaches AddToUpgrade.
    /// </summary>
    public void RequestAddToLottery ()
    {
        ShowOptions opt = new ShowOptions();
        opt.resultCallback = AddToUpgrade;
        Advertisement.Show("rewardedVideo", opt);
    }

    /// <summary>
    /// Only a finished video pays out; any other ShowResult goes to AddError and no draw is made.
    /// </summary>
    public void AddToUpgrade (ShowResult sr)
    {
        
            
        if (sr == ShowResult.Finished)
        {
            // "AddSee" counts rewarded videos watched to the end.
            PlayerPrefs.SetInt("AddSee", PlayerPrefs.GetInt("AddSee") + 1);
            // Uses the same six-way weighting as LotteryAll, with the category draws called free
            // of charge.
            int rand = Random.Range(0, 6);
            if (rand <= 1)
            {
                LotteryShip(true);
            }
            else if (rand == 2)
            {
                LotteryPlanet(true);
            }
            else if (rand == 3)
            {
                LotteryMusic(true);
            }
            else if (rand >= 4)
            {
                LotteryColor(true);
            }
            CheckAllListUnlock();

        }
        else
            AddError.Instance.PrintError();

    }




    /// <summary>
    /// Draws one ship among all ships, owned or not; all set to true skips both the balance check
    /// and the charge.
    /// </summary>
    public void LotteryShip(bool all)
    {
        if (diamondAmount >= lotteryShipPrice || all)
        {
            // The play counter is raised before the draw, so it also counts draws that land on an
            // owned ship.
            PlayerPrefs.SetInt("NbLotteryPlay", PlayerPrefs.GetInt("NbLotteryPlay") + 1);
            if (!all)
            {
                diamondAmount = diamondAmount - lotteryShipPrice;
                diamondTxt.text = "" + diamondAmount;
                PlayerPrefs.SetInt("DiamondAmount", diamondAmount);
            }

            // Every ship has the same chance, so with three of five ships owned a draw gives a new
            // ship two times in five.
            int rand = Random.Range(0, shipSprite.Count);
            // Only a locked ship is unlocked; an owned one plays the effect with false and the
            // diamonds spent are not returned.
            if (!unlockedShip[rand])
            {
                PlayerPrefs.SetInt("ShipUnlockCount", PlayerPrefs.GetInt("ShipUnlockCount") + 1);
                unlockedShip[rand] = true;
                PlayerPrefs.SetInt("ShipUnlock" + rand, 1);
                SoundManager.Instance.PlayBuySound();
                UnlockObjectEffect.Instance.UnlockObject(0, shipSprite[rand], true);
                // As in UnlockShip, the won ship's colors are locked, so the color lottery is shown.
                lotteryColorButton.SetActive(true);
                allColorUnlocked = false;
                PlayerPrefs.SetInt("AllColorUnlock", 0);



                // The ship panel is redrawn only if the won ship is the one currently shown in the
                // carousel.
                if (rand == takeShipIndex)
                {

                    selectionShip.sprite = shipSprite[takeShipIndex];
                    nameSelectionShip.text = shipSprite[takeShipIndex].name;
                    selectShipButton.SetActive(true);
                    unlockShipButton.SetActive(false);
                    priceShipObj.SetActive(false);
                    lockSpriteShip.SetActive(false);


                }
                // This local hides the field of the same name; the field itself is updated inside
                // CheckListUnlockedAllObject.
                bool allShipUnlocked = CheckListUnlockedAllObject(0);
                if (allShipUnlocked)
                {
                    CheckAllListUnlock();
                }
            }

            else
            {
                // Owned ship drawn: the buy sound and effect still play, flagged as not new.
                SoundManager.Instance.PlayBuySound();
                UnlockObjectEffect.Instance.UnlockObject(0, shipSprite[rand], false);
            }
        }
        else
        {
            SoundManager.Instance.PlayLockedSound();
        }


    }




    /// <summary>
    /// Planet counterpart of LotteryShip, drawing uniformly over planetSprite and paying
    /// lotteryPlanetPrice unless all is true.
    /// </summary>
    public void LotteryPlanet(bool all)
    {

        if (diamondAmount >= lotteryPlanetPrice || all)
        {
            PlayerPrefs.SetInt("NbLotteryPlay", PlayerPrefs.GetInt("NbLotteryPlay") + 1);
            if (!all)
            {
                diamondAmount = diamondAmount - lotteryPlanetPrice;
                diamondTxt.text = "" + diamondAmount;
                PlayerPrefs.SetInt("DiamondAmount", diamondAmount);
            }
            // An owned planet drawn here counts as a play with nothing gained.
            int rand = Random.Range(0, planetSprite.Count);
            if (!unlockedPlanet[rand])
            {
                PlayerPrefs.SetInt("PlanetUnlockCount", PlayerPrefs.GetInt("PlanetUnlockCount") + 1);
                unlockedPlanet[rand] = true;
                PlayerPrefs.SetInt("PlanetUnlock" + rand, 1);
                SoundManager.Instance.PlayBuySound();
                UnlockObjectEffect.Instance.UnlockObject(1, planetSprite[rand], true);

                // The planet panel is redrawn only if the won planet is the one being browsed.
                if (rand == takePlanetIndex)
                {

                    selectionPlanet.sprite = planetSprite[takePlanetIndex];
                    nameSelectionPlanet.text = planetSprite[takePlanetIndex].name;
                    selectPlanetButton.SetActive(true);
                    unlockPlanetButton.SetActive(false);
                    pricePlanetObj.SetActive(false);
                    lockSpritePlanet.SetActive(false);


                }
                bool allPlanetUnlocked = CheckListUnlockedAllObject(1);
                if (allPlanetUnlocked)
                {
                    CheckAllListUnlock();
                }
            }
            else
            {
                SoundManager.Instance.PlayBuySound();
                UnlockObjectEffect.Instance.UnlockObject(1, planetSprite[rand], false);
            }


        }
        else
        {
            SoundManager.Instance.PlayLockedSound();
        }


    }






    /// <summary>
    /// Music counterpart of LotteryShip, drawing uniformly over musicSprite and paying
    /// lotteryMusicPrice unless all is true.
    /// </summary>
    public void LotteryMusic(bool all)
    {

        if (diamondAmount >= lotteryMusicPrice || all)
        {
            PlayerPrefs.SetInt("NbLotteryPlay", PlayerPrefs.GetInt("NbLotteryPlay") + 1);
            if (!all)
            {
                diamondAmount = diamondAmount - lotteryMusicPrice;
                diamondTxt.text = "" + diamondAmount;
                PlayerPrefs.SetInt("DiamondAmount", diamondAmount);
            }
            // An owned track drawn here counts as a play with nothing gained.
            int rand = Random.Range(0, musicSprite.Count);
            if (!unlockedMusic[rand])
            {
                PlayerPrefs.SetInt("MusicUnlockCount", PlayerPrefs.GetInt("MusicUnlockCount") + 1);
                unlockedMusic[rand] = true;
                PlayerPrefs.SetInt("MusicUnlock" + rand, 1);
                SoundManager.Instance.PlayBuySound();
                UnlockObjectEffect.Instance.UnlockObject(2, musicSprite[rand], true);

                if (rand == takeMusicIndex)
                {
                    selectionMusic.sprite = musicSprite[takeMusicIndex];
                    nameSelectionMusic.text = musicSprite[takeMusicIndex].name;
                    selectMusicButton.SetActive(true);
                    unlockMusicButton.SetActive(false);
                    priceMusicObj.SetActive(false);
                    lockSpriteMusic.SetActive(false);

                }
                bool allMusicUnlocked = CheckListUnlockedAllObject(2);
                if (allMusicUnlocked)
                {
                    CheckAllListUnlock();
                }
            }
            else
            {
                SoundManager.Instance.PlayBuySound();
                UnlockObjectEffect.Instance.UnlockObject(2, musicSprite[rand], false);
            }



        }
        else
        {
            SoundManager.Instance.PlayLockedSound();
        }




    }

    /// <summary>
    /// Draws one color for one owned ship; the ship and the color are drawn separately, so each
    /// owned ship has the same chance whatever number of colors it still lacks.
    /// </summary>
    public void LotteryColor(bool all)
    {
        // When every owned ship already has every color, a draw of its own is refused before any
        // charge or play count; a draw already paid by the combined lottery or an ad goes on and
        // gives a duplicate.
        if (!CheckListUnlockedAllObject(3) || all)
        {
            if (diamondAmount >= lotteryColorPrice || all)
            {
                PlayerPrefs.SetInt("NbLotteryPlay", PlayerPrefs.GetInt("NbLotteryPlay") + 1);
                if (!all)
                {
                    diamondAmount = diamondAmount - lotteryColorPrice;
                    diamondTxt.text = "" + diamondAmount;
                    PlayerPrefs.SetInt("DiamondAmount", diamondAmount);
                }

                // Draws again until it lands on an owned ship, so at least one entry of
                // unlockedShip must be true.
                int rand = Random.Range(0, shipSprite.Count);
                while (!unlockedShip[rand])
                {
                    rand = Random.Range(0, shipSprite.Count);
                }
                int randColor = Random.Range(0, colorSprite.Count);

                // The inner list is shared with unlockedColor, so the write below updates it
                // directly.
                List<bool> tempUnlockedColor = unlockedColor[rand];

                if (!tempUnlockedColor[randColor])
                {
                    PlayerPrefs.SetInt("ColorUnlockCount", PlayerPrefs.GetInt("ColorUnlockCount") + 1);
                    tempUnlockedColor[randColor] = true;
                    unlockedColor[rand] = tempUnlockedColor;
                    PlayerPrefs.SetInt("ColorUnlock" + rand + "0" + randColor, 1);
                    SoundManager.Instance.PlayBuySound();
                    UnlockObjectEffect.Instance.UnlockColor(colorSprite[randColor], shipSprite[rand], true);


                    // The carousel shows the selected ship's colors, so it is refreshed only when
                    // the color was won for that ship.
                    if (randColor == takeColorIndex && rand == selectedShipIndex)
                    {
                        selectionColor.sprite = colorSprite[takeColorIndex];
                        nameSelectionColor.text = colorSprite[takeColorIndex].name;
                        selectColorButton.SetActive(true);
                        unlockColorButton.SetActive(false);
                        priceColorObj.SetActive(false);
                        lockSpriteColor.SetActive(false);

                    }
                    // This local hides the field; when colors are now complete, CheckAllListUnlock
                    // also checks the other categories for the combined lottery.
                    bool allColorUnlocked = CheckListUnlockedAllObject(3);
                    if (allColorUnlocked)
                    {
                        CheckAllListUnlock();
                    }
                }
                else
                {
                    // An owned color drawn here counts as a play with nothing gained, and its
                    // effect is flagged as not new.
                    SoundManager.Instance.PlayBuySound();
                    UnlockObjectEffect.Instance.UnlockColor(colorSprite[randColor], shipSprite[rand], false);
                }

            }
            else
            {
                SoundManager.Instance.PlayLockedSound();
            }
        }
           
            
    }

    


   
}
