/*
 * Drives a game-mode picker that shows one mode panel at a time, with an English or French overlay
 * and a price label, and keeps a count of owned plays for each mode in PlayerPrefs. Plays are
 * gained by spending diamonds or by watching a rewarded video to the end. PlayButton spends one
 * play and writes CurrentGamemode so the game scene knows which mode to run. The lists
 * gamemodeMenus, menuEN, menuFR and price are all read with the same index, currentMenu, so their
 * entries must line up one for one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamemodeMenu : MonoBehaviour
{
    public GameObject gamemodeMenu;
    /// <summary>
    /// Index of the mode panel being shown; Next and Previous wrap it so it stays between 0 and
    /// gamemodeMenus.Count - 1.
    /// </summary>
    int currentMenu;

    public List<GameObject> gamemodeMenus = new List<GameObject>();

    public List<GameObject> menuEN = new List<GameObject>();
    public List<GameObject> menuFR = new List<GameObject>();

    public List<int> price = new List<int>();

    public Text priceButtonTXt;

    public Text ownedTxt;

    // Use this for initialization
    void Start()
    {
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_GAME_ID");

        // Each key is seeded with 0 when absent, so a fresh install starts in regular mode with no
        // owned plays.
        if (!PlayerPrefs.HasKey("CurrentGamemode"))
        {
            PlayerPrefs.SetInt("CurrentGamemode", 0);
        }


        if (!PlayerPrefs.HasKey("RushGamemode"))
        {
            PlayerPrefs.SetInt("RushGamemode", 0);
        }

        if (!PlayerPrefs.HasKey("BossGamemode"))
        {
            PlayerPrefs.SetInt("BossGamemode", 0);
        }

        if (!PlayerPrefs.HasKey("MassGamemode"))
        {
            PlayerPrefs.SetInt("MassGamemode", 0);
        }

        // The parent panel is on only around this call, so it ends up hidden with every child
        // panel switched off.
        gamemodeMenu.SetActive(true);
        UnactiveAllMenu();
        gamemodeMenu.SetActive(false);

        currentMenu = 0;
    }

    public void PlayButton(string gamemode)
    {
        // The gamemode argument is the PlayerPrefs key of an owned-play count; with none left only
        // the locked sound plays.
        if(PlayerPrefs.GetInt(gamemode) > 0)
        {
            // Stores the menu index plus one, so menu 0 becomes mode 1 and mode 0 stays free for
            // the regular game; the owned count then drops by one, for example from 2 to 1.
            PlayerPrefs.SetInt("CurrentGamemode", currentMenu + 1);
            PlayerPrefs.SetInt(gamemode, PlayerPrefs.GetInt(gamemode) - 1);
            ClickPlayButton.Instance.ClickPlay();
        }
        else
        {
            SoundManager.Instance.PlayLockedSound();
        }
    }

    public void UnactiveAllMenu()
    {
        for (int i = 0; i < menuFR.Count; i++)
        {
            menuFR[i].SetActive(false);
        }

        for (int i = 0; i < menuEN.Count; i++)
        {
            menuEN[i].SetActive(false);
        }

        for (int i = 0; i < gamemodeMenus.Count; i++)
        {
            gamemodeMenus[i].SetActive(false);
        }
    }

    public void Next()
    {
        UnactiveAllMenu();
        currentMenu++;
        // With three panels, Next from index 2 wraps to 0, and Previous from 0 wraps to 2.
        if(currentMenu > gamemodeMenus.Count - 1)
        {
            currentMenu = 0;
        }
        SetMenu(currentMenu);
    }

    public void Previous()
    {
        UnactiveAllMenu();
        currentMenu--;
        if (currentMenu < 0)
        {
            currentMenu = gamemodeMenus.Count - 1;
        }
        SetMenu(currentMenu);
    }

    public void SetMenu(int i)
    {
        gamemodeMenus[i].SetActive(true);
        currentMenu = i;
        // Language 0 shows the English overlay and 1 the French; any other value shows the mode
        // panel with no overlay.
        if (LanguageManager.Instance.language == 0)
        {
            menuEN[i].SetActive(true);
        }
        else if (LanguageManager.Instance.language == 1)
        {
            menuFR[i].SetActive(true);
        }
        SetOwned(i);
        SetPrice();
    }

    public void SeeAdd()
    {
        UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions();
        // The reward is granted only when the video result is Finished; a skipped or failed video
        // shows the error message instead.
        options.resultCallback = AddToGamemode;
        UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
    }

    public void AddToGamemode(UnityEngine.Advertisements.ShowResult sr)
    {
        if (sr == UnityEngine.Advertisements.ShowResult.Finished)
        {
            PlayerPrefs.SetInt("AddSee", PlayerPrefs.GetInt("AddSee") + 1);
            SetUpPPOwned(currentMenu);
            SoundManager.Instance.PlayBuySound();
            SetOwned(currentMenu);
        }
        else
        {
            AddError.Instance.PrintError();
        }
     }

    public void SetUpPPOwned(int i)
    {
        // Index 0 maps to Rush, 1 to Boss and 2 to Mass; any other index changes nothing.
        if (i == 0)
        {
            PlayerPrefs.SetInt("RushGamemode", PlayerPrefs.GetInt("RushGamemode") + 1);
        }
        else if (i == 1)
        {
            PlayerPrefs.SetInt("BossGamemode", PlayerPrefs.GetInt("BossGamemode") + 1);
        }
        else if (i == 2)
        {
            PlayerPrefs.SetInt("MassGamemode", PlayerPrefs.GetInt("MassGamemode") + 1);
        }
    }

    public void SetOwned(int i)
    {
        if(i == 0)
        {
            ownedTxt.text = "" + PlayerPrefs.GetInt("RushGamemode");
        }
        else if (i == 1)
        {
            ownedTxt.text = "" + PlayerPrefs.GetInt("BossGamemode");
        }
        else if (i == 2)
        {
            ownedTxt.text = "" + PlayerPrefs.GetInt("MassGamemode");
        }
        else
        {
            ownedTxt.text = "error";
        }
    }

    public void SetPrice()
    {
        if (LanguageManager.Instance.language == 0)
        {
            // Reads currentMenu rather than a parameter, so it must run after SetMenu has set the
            // index.
            priceButtonTXt.text = "Buy " + price[currentMenu];
        }
        else if (LanguageManager.Instance.language == 1)
        {
            priceButtonTXt.text = "Acheter " + price[currentMenu];
        }
    }

    public void BuyGamemode()
    {
        // Each purchase grants one play: the diamonds are removed first, then the owned count
        // rises and its label is refreshed.
        if (CustomizeMenu.Instance.diamondAmount >= price[currentMenu])
        {
            CustomizeMenu.Instance.RemoveDiamond(price[currentMenu]);
            SoundManager.Instance.PlayBuySound();
            SetUpPPOwned(currentMenu);
            SetOwned(currentMenu);
        }
        else
        {
            SoundManager.Instance.PlayLockedSound();
        }
    }
}
