/*
 * Drives the main menu scene through its buttons and checks what the scripts save to PlayerPrefs
 * and what they show. Each test starts with Harness.Load(0), sometimes with a callback that seeds
 * PlayerPrefs. The asserts rely on the scene's scripts reading those values as the scene loads.
 * Engine.Run advances simulated time so that scene loads, popups and coroutines can finish before
 * the asserts run. Owned builds the unlock state that the lottery tests need.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's jobs, from a tap on its buttons to what the scripts save and show.</summary>
public class MenuTests
{
    [Fact]
    public void PlayLoadsTheGameScene()
    {
        Harness.Load(0);
        // Engine.Run lets the scene switch happen. The game scene's SpawnEnnemi singleton is what
        // shows that it loaded.
        ClickPlayButton.Instance.ClickPlay();
        Engine.Run(0.1f);

        Assert.True(SpawnEnnemi.Instance);
        Assert.Equal(0, SpawnEnnemi.Instance.currentGamemode);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheRatePromptTakesThePlaceOfPlayAndItsStoreButtonStillStartsTheGame()
    {
        // With NbParty seeded to 1, the test expects a tap on Play to open the rating tab instead
        // of starting a game.
        Harness.Load(0, () => PlayerPrefs.SetInt("NbParty", 1));
        ClickPlayButton.Instance.ClickPlay();
        Engine.Run(0.1f);
        Assert.True(ClickPlayButton.Instance.likeTab.activeSelf);
        Assert.False(SpawnEnnemi.Instance);

        ClickPlayButton.Instance.IsLike();
        // The store button still starts the game after IsLike, and LikeApp is saved as 1.
        ClickPlayButton.Instance.OpenPlayStore();
        Engine.Run(0.1f);
        Assert.True(SpawnEnnemi.Instance);
        Assert.Equal(1, PlayerPrefs.GetInt("LikeApp"));
    }

    [Fact]
    public void AModePlayIsBoughtWithDiamondsThenSpentToStartThatMode()
    {
        Harness.Load(0);
        GamemodeMenu modes = Harness.Find<GamemodeMenu>();
        // Rush is not owned yet, so this tap must not load the game.
        modes.PlayButton("RushGamemode");
        Engine.Run(0.1f);
        Assert.False(SpawnEnnemi.Instance);

        CustomizeMenu.Instance.AddDiamond(12);
        // Page 0 is the page that buys RushGamemode. The asserts expect 2 of the 12 added diamonds
        // to be left after the purchase.
        modes.SetMenu(0);
        modes.BuyGamemode();
        Assert.Equal(1, PlayerPrefs.GetInt("RushGamemode"));
        Assert.Equal(2, PlayerPrefs.GetInt("DiamondAmount"));
        Assert.Equal("1", modes.ownedTxt.text);

        // A second play spends the owned play, bringing RushGamemode back to 0, and counts it in
        // RushGames. The game then starts in mode 1.
        modes.PlayButton("RushGamemode");
        Engine.Run(0.1f);
        Assert.Equal(1, SpawnEnnemi.Instance.currentGamemode);
        Assert.Equal(0, PlayerPrefs.GetInt("RushGamemode"));
        Assert.Equal(1, PlayerPrefs.GetInt("RushGames"));
    }

    [Fact]
    public void AModePlayIsGivenForAFinishedAdOnlyAndAFailedAdShowsTheError()
    {
        Harness.Load(0);
        GamemodeMenu modes = Harness.Find<GamemodeMenu>();
        // Page 2 is the page whose ad rewards MassGamemode.
        modes.SetMenu(2);

        // No finished answer has been set yet, so this ad fails: nothing is granted and the error
        // text shows, then hides after 1.6 simulated seconds.
        modes.SeeAdd();
        Assert.Equal(0, PlayerPrefs.GetInt("MassGamemode"));
        Assert.True(AddError.Instance.errorTxt.activeSelf);
        Engine.Run(1.6f);
        Assert.False(AddError.Instance.errorTxt.activeSelf);

        // Sets the result that the next ad reports. Only Finished grants the play and counts the
        // view in AddSee.
        Advertisement.answer = ShowResult.Finished;
        modes.SeeAdd();
        Assert.Equal(1, PlayerPrefs.GetInt("MassGamemode"));
        Assert.Equal(1, PlayerPrefs.GetInt("AddSee"));
    }

    /// <summary>The scene has 3 ships and 4 colours; ship 0 and colour 0 come free.</summary>
    static void Owned(int[] ships, params (int ship, int color)[] colors)
    {
        // Also sets the balance to 50, so the lottery tests can read each draw's cost from the
        // difference.
        PlayerPrefs.SetInt("CustomCreate", 0);
        PlayerPrefs.SetInt("DiamondAmount", 50);
        for (int i = 0; i < 3; i++)
        {
            // A ship is unlocked only if its index is in ships. The tests always pass ship 0,
            // which is the free ship the summary mentions.
            PlayerPrefs.SetInt("ShipUnlock" + i, System.Array.IndexOf(ships, i) >= 0 ? 1 : 0);
            PlayerPrefs.SetInt("PlanetUnlock" + i, i == 0 ? 1 : 0);
            PlayerPrefs.SetInt("MusicUnlock" + i, i == 0 ? 1 : 0);
            for (int j = 0; j < 4; j++)
            {
                // The key joins the ship index, a literal "0" and the colour index: ship 2 with
                // colour 3 gives "ColorUnlock203". Colour 0 is always unlocked.
                PlayerPrefs.SetInt("ColorUnlock" + i + "0" + j, j == 0 || System.Array.IndexOf(colors, (i, j)) >= 0 ? 1 : 0);
            }
        }
    }

    [Fact]
    public void TheColourLotteryDrawsWhileAnOwnedShipHasALockedColour()
    {
        // Ships 0 and 2 are owned, but ship 2 has only colours 0 and 3, so the colour check
        // returns false and the colour lottery is offered.
        Harness.Load(0, () => Owned(new[] { 0, 2 }, (2, 3)));
        CustomizeMenu shop = CustomizeMenu.Instance;
        Assert.False(shop.CheckListUnlockedAllObject(3));
        Assert.True(shop.lotteryColorButton.activeSelf);

        shop.LotteryColor(false);
        // One draw takes the balance from 50 to 45 and counts one lottery play.
        Assert.Equal(45, PlayerPrefs.GetInt("DiamondAmount"));
        Assert.Equal(1, PlayerPrefs.GetInt("NbLotteryPlay"));
    }

    [Fact]
    public void TheColourLotteryIsRefusedOnceEveryOwnedShipHasEveryColourButTheAllLotteryStays()
    {
        // Ship 0 is the only owned ship and has all four colours, so there is nothing left to
        // draw.
        Harness.Load(0, () => Owned(new[] { 0 }, (0, 1), (0, 2), (0, 3)));
        CustomizeMenu shop = CustomizeMenu.Instance;
        Assert.True(shop.CheckListUnlockedAllObject(3));
        Assert.False(shop.lotteryColorButton.activeSelf);
        Assert.True(shop.lotteryAllButton.activeSelf);
        // Ships, planets and music are still locked, so AllAllUnlock stays 0 and the all-items
        // lottery stays visible.
        Assert.Equal(0, PlayerPrefs.GetInt("AllAllUnlock"));

        // The draw is refused: the balance stays at 50 and no play is counted.
        shop.LotteryColor(false);
        Assert.Equal(50, PlayerPrefs.GetInt("DiamondAmount"));
        Assert.Equal(0, PlayerPrefs.GetInt("NbLotteryPlay"));
    }

    [Fact]
    public void AShipWonInTheLotteryShowsTheColourLotteryAgain()
    {
        Harness.Load(0, () => Owned(new[] { 0 }, (0, 1), (0, 2), (0, 3)));
        CustomizeMenu shop = CustomizeMenu.Instance;
        // The new ship comes with locked colours. So the colour lottery button comes back and
        // AllColorUnlock is 0 again.
        shop.LotteryShip(true);
        Assert.Equal(1, PlayerPrefs.GetInt("ShipUnlockCount"));
        Assert.True(shop.lotteryColorButton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("AllColorUnlock"));
    }

    [Fact]
    public void EverythingUnlockedHidesTheAllLottery()
    {
        Harness.Load(0, () =>
        {
            // Every ship, planet, music and colour is set to 1, so the all-items lottery has
            // nothing left to give.
            Owned(new[] { 0, 1, 2 });
            for (int i = 0; i < 3; i++)
            {
                PlayerPrefs.SetInt("PlanetUnlock" + i, 1);
                PlayerPrefs.SetInt("MusicUnlock" + i, 1);
                for (int j = 0; j < 4; j++)
                {
                    PlayerPrefs.SetInt("ColorUnlock" + i + "0" + j, 1);
                }
            }
        });
        Assert.False(CustomizeMenu.Instance.lotteryAllButton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("AllAllUnlock"));
    }

    [Fact]
    public void AShipIsBoughtShownInTheUnlockPopupAndSelectedForTheGame()
    {
        Harness.Load(0);
        CustomizeMenu shop = CustomizeMenu.Instance;
        // The asserts expect 5 of the 25 diamonds to be left after ship 1 is bought and selected.
        shop.AddDiamond(25);
        shop.NextShip();
        shop.UnlockShip();
        shop.SelectShip();

        Assert.Equal(5, PlayerPrefs.GetInt("DiamondAmount"));
        Assert.Equal(1, PlayerPrefs.GetInt("ShipUnlock1"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectShip"));
        Assert.True(UnlockObjectEffect.Instance.objectContainer.activeSelf);
        // The popup needs four simulated seconds before the name and OK button are shown.
        Engine.Run(4f);
        Assert.Equal(shop.shipSprite[1].name, UnlockObjectEffect.Instance.objectName.text);
        Assert.True(UnlockObjectEffect.Instance.OKButton.activeSelf);
    }

    [Fact]
    public void AShipLotteryDrawChargesItsPriceAndCountsThePlay()
    {
        Harness.Load(0);
        CustomizeMenu shop = CustomizeMenu.Instance;
        // Adding exactly the lottery price and expecting 0 afterwards shows that one draw charges
        // that price once.
        shop.AddDiamond(shop.lotteryShipPrice);
        shop.LotteryShip(false);

        Assert.Equal(0, shop.diamondAmount);
        Assert.Equal(1, PlayerPrefs.GetInt("NbLotteryPlay"));
        Assert.True(UnlockObjectEffect.Instance.objectContainer.activeSelf);
    }

    [Fact]
    public void UpgradesAreBoughtAndABeatenBossLevelShowsItsUpgradeOnce()
    {
        // BossLevelKill 1 marks a beaten boss level. After the purchase, the popup shows upgrade 1
        // and BossLevelKillUnlock is saved so that it is shown only once.
        Harness.Load(0, () => PlayerPrefs.SetInt("BossLevelKill", 1));
        UpgradeManager shop = UpgradeManager.Instance;
        CustomizeMenu.Instance.AddDiamond(10);
        // Two steps up and one Buy save level 2 for upgrade 0 and charge twice its unit price.
        shop.More();
        shop.More();
        shop.Buy();
        Assert.Equal(2, PlayerPrefs.GetInt(shop.upgrades[0].upgradeNameEn));
        Assert.Equal(10 - 2 * shop.upgrades[0].upgradePrice, PlayerPrefs.GetInt("DiamondAmount"));

        Assert.True(UnlockObjectEffect.Instance.objectContainer.activeSelf);
        Engine.Run(4f);
        Assert.Equal(shop.upgrades[1].upgradeNameEn, UnlockObjectEffect.Instance.objectName.text);
        Assert.Equal(1, PlayerPrefs.GetInt("BossLevelKillUnlock"));
    }

    [Fact]
    public void StatsShowTheSavedCountersAndPageAround()
    {
        Harness.Load(0, () =>
        {
            // StatsCreate 1 is set so these seeded counters are what SetText displays.
            PlayerPrefs.SetInt("StatsCreate", 1);
            PlayerPrefs.SetInt("NbParty", 4);
            PlayerPrefs.SetInt("PlayerScore0", 120);
            PlayerPrefs.SetInt("TimePlay", 125);
        });
        StatsMenu stats = Harness.Find<StatsMenu>();
        stats.SetText();
        Assert.Equal("4", stats.nbParty.text);
        Assert.Equal("120", stats.topScore.text);
        // The seeded 125 is expected to show as "2 min".
        Assert.Equal("2 min", stats.timePlay.text);

        // Going back from the first page wraps to the last page. The next label then shows the
        // first page's title.
        stats.previous();
        Assert.True(stats.statsMenus[stats.statsMenus.Count - 1].activeSelf);
        Assert.Equal(stats.statsMenusTitleEn[0], stats.nextTxt.text);
    }

    [Fact]
    public void SettingsAreSavedAndResetWipesTheSaveAndReloadsTheMenu()
    {
        Harness.Load(0);
        ActiveVibrations.Instance.toggle.isOn = false;
        ActiveVibrations.Instance.OnToggleChange();
        SetSoundMute mute = Harness.Find<SetSoundMute>();
        mute.soundT.isOn = false;
        mute.SetSound();
        Assert.Equal(0, PlayerPrefs.GetInt("vibration"));
        Assert.True(mute.soundSource.mute);

        // Reloading the scene replaces the singletons, so the components are looked up again with
        // Harness.Find.
        Harness.Load(0, () => { PlayerPrefs.SetInt("vibration", 0); PlayerPrefs.SetInt("SoundMute", 1); PlayerPrefs.SetInt("MusicMute", 0); });
        Assert.False(ActiveVibrations.Instance.vibrate);
        Assert.False(Harness.Find<SetSoundMute>().soundT.isOn);

        Harness.Find<ResetData>().Reset();
        // After Reset, the reloaded scene is expected to write the defaults, vibration 1 and
        // SoundMute 0, not the 0 and 1 seeded above.
        Engine.Run(0.05f);
        Assert.Equal(1, PlayerPrefs.GetInt("vibration"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundMute"));

        Harness.Find<QuitApp>().QuitApplication();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheFirstRunTakesTheSystemLanguageAndSavesIt()
    {
        CultureInfo before = CultureInfo.CurrentUICulture;
        try
        {
            // Only the load runs under fr-FR, and the old culture is put back in finally. So the
            // language has to be chosen and saved during load, and other tests keep their culture.
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Harness.Load(0);
        }
        finally
        {
            CultureInfo.CurrentUICulture = before;
        }
        Assert.Equal(1, LanguageManager.Instance.language);
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        GamemodeMenu modes = Harness.Find<GamemodeMenu>();
        modes.SetMenu(0);
        // Language 1 is French here: the price label and the FR menu objects are the ones
        // expected.
        Assert.StartsWith("Acheter", modes.priceButtonTXt.text);
        Assert.True(modes.menuFR[0].activeSelf);
    }

    [Fact]
    public void ASavedLanguageIsKeptWhateverTheSystemSays()
    {
        Harness.Load(0, () => PlayerPrefs.SetInt("Language", 0));
        Assert.Equal(0, LanguageManager.Instance.language);
        // A saved 0 keeps English, so each text shows its en string.
        Assert.Equal(Harness.Find<TextLanguageManage>().en, Harness.Find<TextLanguageManage>().GetComponent<Text>().text);
    }

    [Fact]
    public void DevLogsOpenOnceOnTheLastPageInTheSavedLanguage()
    {
        Harness.Load(0, () => PlayerPrefs.SetInt("Language", 1));
        DevLogs logs = Harness.Find<DevLogs>();
        Assert.True(logs.DevLogMenu.activeSelf);
        // The log opens on its last page, so there is no next button.
        Assert.True(logs.frTxt[logs.DevLogsMenu.Count - 1].activeSelf);
        Assert.False(logs.next.activeSelf);

        logs.Previous();
        Assert.True(logs.next.activeSelf);
        Assert.True(logs.frTxt[logs.DevLogsMenu.Count - 2].activeSelf);

        // With a DevLogs value already saved, the log stays closed on load.
        Harness.Load(0, () => PlayerPrefs.SetInt("DevLogs", 3));
        Assert.False(Harness.Find<DevLogs>().DevLogMenu.activeSelf);
    }

    [Fact]
    public void TheServerTimeIsFetchedOnFocus()
    {
        // The flag is static and outlives scene loads, so it is cleared first to make the fetch
        // happen again.
        EZ_TimeInitialize.isInitialized = false;
        Harness.Load(0);
        Engine.Run(0.1f);
        Assert.True(EZ_TimeInitialize.isInitialized);
        // The fetched time must be within a minute of the current UTC time.
        Assert.True((System.DateTime.UtcNow - EZ_Time.myDateTime).TotalMinutes < 1);
    }
}
