/*
 * Tests for the game scene's scripts, each run in a scene started by Harness.Load or Harness.Game
 * and then driven through the scripts' public methods, the static joystick and key input, and
 * frames stepped with Engine.Frame or Engine.Run. The results are read from the scripts' fields,
 * the saved PlayerPrefs, the sounds recorded on SoundManager's audio source and the objects listed
 * in Engine.Objects. Shoot, Spawn and Collect stand in for play. Shoot puts a pooled bullet on a
 * target and runs one frame so the hit is handled. Spawn takes an enemy from its pool. Collect
 * drops a bonus prefab beside the pickup object and waits for it to be taken.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The game scene's jobs, played through the scripts as the scene joins them.</summary>
public class GameTests
{
    /// <summary>
    /// Looked up on every read, so it gives the ship's current place after movement.
    /// </summary>
    static Vector3 PlayerPosition { get { return GameObject.FindGameObjectWithTag("Player").transform.position; } }

    /// <summary>A player bullet put on the target, as if it had flown there.</summary>
    static void Shoot(GameObject target)
    {
        // Taken from the scene's active Shoot pool, as a fired bullet would be, so the hit goes
        // through the same handling as play.
        GameObject bullet = Harness.Find<Shoot>().GetPooledObject();
        bullet.transform.position = target.transform.position;
        bullet.SetActive(true);
        // The single frame is what lets the bullet meet the target; callers check the kill right
        // after it.
        Engine.Frame();
    }

    static GameObject Spawn(int enemy, Vector3 position)
    {
        return EnemyPoolList.Instance.SpawnEnemy(enemy, position);
    }

    /// <summary>One of UseUpgrade's bonus prefabs, dropped beside the player's pickup object.</summary>
    static void Collect(int bonus)
    {
        // Half a unit to the right of the pickup object, close enough that the 0.5 s run below
        // ends with the bonus taken.
        Vector3 at = GameObject.FindGameObjectWithTag("Getter").transform.position + new Vector3(0.5f, 0, 0);
        Object.Instantiate(UseUpgrade.Instance.bonusObj[bonus], at, Quaternion.identity);
        Engine.Run(0.5f);
    }

    [Fact]
    public void TheFirstPlayOpensOnTheOpeningAndTheTutorialEndsInTheWaves()
    {
        // No save callback, so the save is blank and this counts as a first play, which is why the
        // opening shows and the pause button is hidden.
        Harness.Load(2);
        SpawnEnnemi spawn = SpawnEnnemi.Instance;
        Assert.True(spawn.opening.activeSelf);
        Assert.False(spawn.pauseButton.activeSelf);

        Tutorial tutorial = Harness.Find<Tutorial>();
        GameObject next = tutorial.transform.GetChild(0).gameObject;
        // The child is made the tutorial's next step, so the check below shows that killing the
        // spawned enemy moved the tutorial on.
        tutorial.SetNextObject(next);
        tutorial.SpawnSelectedEnemy(EnemyPoolList.Instance.indexFront);
        GameObject enemy = EnemyPoolList.Instance.pooledObjects[EnemyPoolList.Instance.indexFront].First(e => e.activeSelf);
        Shoot(enemy);
        Engine.Run(1.1f);
        Assert.True(next.activeSelf);

        spawn.SpawningStart();
        // Waits one spawn interval plus 0.1 s, so at least one wave has come by the time the pools
        // are checked.
        Engine.Run(spawn.timeSpawning + 0.1f);
        Assert.Contains(EnemyPoolList.Instance.pooledObjects.SelectMany(p => p), e => e.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EnemiesThatReachThePlayerCostLivesAndTheLastOneEndsTheGameWithItsStatistics()
    {
        Harness.Game(0);
        // Two points before any hit; they become the saved top score of 2 and the menu's "2" at
        // the end.
        Getter.Instance.GetPoint();
        Getter.Instance.GetPoint();
        Spawn(EnemyPoolList.Instance.indexFront, PlayerPosition);
        Engine.Frame();
        // Lives start at 3, so one hit leaves 2. With hearts 0 to 2, that shows heart 1 full and
        // heart 2 empty.
        Assert.Equal(2, LifeDisplay.Instance.currentLife);
        Assert.Contains("hurt", SoundManager.Instance.audioSource.played);
        Assert.Equal("fullHeart", LifeDisplay.Instance.hearts[1].sprite.name);
        Assert.Equal("emptyHeart", LifeDisplay.Instance.hearts[2].sprite.name);

        Engine.Run(2f);
        Spawn(EnemyPoolList.Instance.indexFront, PlayerPosition);
        Spawn(EnemyPoolList.Instance.indexFollower, PlayerPosition);
        Engine.Frame();
        Spawn(EnemyPoolList.Instance.indexTick, PlayerPosition);
        Engine.Frame();
        // Game over stops the game by setting timeScale to 0 and saves the game count, time and
        // score.
        Assert.True(LifeDisplay.Instance.gameOverPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("NbParty"));
        Assert.Equal(2, PlayerPrefs.GetInt("TimePlay"));
        Assert.Equal(2, PlayerPrefs.GetInt("TimeParty"));
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerScore0"));
        // This Assert.Single overload checks that exactly one recorded sound equals "die", so the
        // death sound played once.
        Assert.Single(SoundManager.Instance.audioSource.played, "die");
        float lives = LifeDisplay.Instance.currentLife;
        // After game over, a BossShield placed on the ship must not take another life.
        GameObject shield = new GameObject("Shield");
        shield.AddComponent<SphereCollider>().radius = 1;
        shield.AddComponent<BossShield>();
        shield.transform.position = PlayerPosition;
        Engine.Frame();
        Assert.Equal(lives, LifeDisplay.Instance.currentLife);

        // Restart followed by a short run reaches a scene with an active StatsMenu, which reads
        // back the stats saved by this game.
        Harness.Find<PauseButton>().Restart();
        Engine.Run(0.05f);
        StatsMenu stats = Harness.Find<StatsMenu>();
        stats.SetText();
        Assert.Equal("1", stats.nbParty.text);
        Assert.Equal("2", stats.topScore.text);
    }

    [Fact]
    public void TheContinueButtonRefillsTheLivesForAFinishedAdAndResumesAfterTheCountdown()
    {
        Harness.Game(0);
        // Three lives taken off leaves none. The first request runs with the ad answer still at
        // its default and gets the error text while the panel stays open.
        LifeDisplay.Instance.ChangeLife(-3);
        LifeDisplay.Instance.RequestAddToLife();
        Assert.True(LifeDisplay.Instance.gameOverPanel.activeSelf);
        Assert.True(AddError.Instance.errorTxt.activeSelf);

        // With a finished ad the same request refills the 3 lives, counts one ad seen and shows
        // the thanks text.
        Advertisement.answer = ShowResult.Finished;
        LifeDisplay.Instance.RequestAddToLife();
        Assert.False(LifeDisplay.Instance.gameOverPanel.activeSelf);
        Assert.Equal(3, LifeDisplay.Instance.currentLife);
        Assert.Equal(1, PlayerPrefs.GetInt("AddSee"));
        Assert.True(Harness.Find<PauseButton>().thxTxt.activeSelf);
        // The countdown is over within 1.6 s, and then timeScale is back to 1.
        Engine.Run(1.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Harness.Find<PauseButton>().thxTxt.activeSelf);
    }

    [Fact]
    public void AYellowEnemyReusedAfterHittingTheShipHeadsForItAgain()
    {
        Harness.Game(0);
        GameObject enemy = Spawn(EnemyPoolList.Instance.indexFront, PlayerPosition);
        Engine.Frame();
        // The enemy was put away after hitting the ship, so the pool hands back the same object.
        // It is placed on the ship's position turned 30 degrees about the x axis, at the same
        // distance from the origin.
        Assert.Same(enemy, Spawn(EnemyPoolList.Instance.indexFront, Quaternion.Euler(30, 0, 0) * PlayerPosition));
        Engine.Run(5f);
        // Two hits, one per use of the object, take the lives from 3 to 1.
        Assert.Equal(1, LifeDisplay.Instance.currentLife);
    }

    [Fact]
    public void AUsedShieldTakesTheNextHitInsteadOfALife()
    {
        Harness.Game(0, () => PlayerPrefs.SetInt("Shield", 1));
        // Using the shield spends the saved shield and turns on the shield shown around the life
        // display.
        UseUpgrade.Instance.UseShield();
        Assert.True(LifeDisplay.Instance.shield.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Shield"));
        Assert.False(UseUpgrade.Instance.shield.activeSelf);

        Spawn(EnemyPoolList.Instance.indexFront, PlayerPosition);
        Engine.Frame();
        // The hit is taken by the shield, so lives stay at 3, the shield goes off and no hurt
        // sound plays.
        Assert.Equal(3, LifeDisplay.Instance.currentLife);
        Assert.False(LifeDisplay.Instance.shield.activeSelf);
        Assert.False(LifeDisplay.Instance.shieldIsActive);
        Assert.DoesNotContain("hurt", SoundManager.Instance.audioSource.played);
    }

    [Fact]
    public void LifeBonusesGiveBackALifeOrAHalfButNeverAboveTheStart()
    {
        Harness.Game(0);
        // From 3 lives to 1. Bonus 2 then adds half a life (1.5, heart 1 half) and bonus 1 a whole
        // one (2.5), which counts one pink use.
        LifeDisplay.Instance.ChangeLife(-2);
        Collect(2);
        Assert.Equal(1.5f, LifeDisplay.Instance.currentLife);
        Assert.Equal("halfHeart", LifeDisplay.Instance.hearts[1].sprite.name);
        Collect(1);
        Assert.Equal(2.5f, LifeDisplay.Instance.currentLife);
        Assert.Equal(1, PlayerPrefs.GetInt("PinkUse"));

        // At the full 3 lives, bonus 1 adds nothing and the pink use count stays at 1.
        LifeDisplay.Instance.ChangeLife(1);
        Assert.Equal(3, LifeDisplay.Instance.currentLife);
        Collect(1);
        Assert.Equal(1, PlayerPrefs.GetInt("PinkUse"));
    }

    [Fact]
    public void KilledEnemiesDropPointsThatFlyInAndScoreWithTheCombo()
    {
        Harness.Game(0);
        // Placed 1.5 units from the ship, so the kill's points reach the pickup object within the
        // following second.
        GameObject enemy = Spawn(EnemyPoolList.Instance.indexFront, PlayerPosition + new Vector3(1.5f, 0, 0));
        Shoot(enemy);
        Assert.False(enemy.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("YellowKill"));
        Engine.Run(1f);
        // One yellow kill's points add up to a score of 3.
        Assert.Equal(3, Getter.Instance.score);
        Assert.Equal("3", Getter.Instance.scoreTxt.text);
        Assert.Contains("getScore", SoundManager.Instance.audioSource.played);

        Multiplicator.Instance.UpX(0.9f);
        Assert.Equal("x2.8", Multiplicator.Instance.xTxt.text);
        // At a multiplier of x2.8, one point raises the score from 3 to 5, so it adds 2.
        Getter.Instance.GetPoint();
        Assert.Equal(5, Getter.Instance.score);

        // A meteorite kill is counted under its own saved key.
        Shoot(Spawn(EnemyPoolList.Instance.indexMeteorite, PlayerPosition + new Vector3(1.5f, 0, 0)));
        Assert.Equal(1, PlayerPrefs.GetInt("VioletKill"));
    }

    [Fact]
    public void CollectedDiamondsRaiseTheSavedBalanceThatTheMenuShows()
    {
        Harness.Load(0);
        // The game is entered from the menu scene, so the diamond is saved in the same way the
        // menu later reads it.
        ClickPlayButton.Instance.ClickPlay();
        Engine.Run(0.1f);
        // The diamond prefab is taken from the first enemy prefab's EnnemyManager and is dropped a
        // unit to the right of the pickup object.
        GameObject diamond = EnemyPoolList.Instance.enemies[0].GetComponent<EnnemyManager>().diamond;
        Object.Instantiate(diamond, GameObject.FindGameObjectWithTag("Getter").transform.position + Vector3.right, Quaternion.identity);
        Engine.Run(1f);
        Assert.Equal(1, PlayerPrefs.GetInt("DiamondAmount"));
        Assert.Equal(1, PlayerPrefs.GetInt("MoneyEarn"));

        // Back in the menu, the customize screen shows the saved balance of 1.
        Harness.Find<PauseButton>().Restart();
        Engine.Run(0.05f);
        Assert.Equal("1", CustomizeMenu.Instance.diamondTxt.text);
    }

    [Fact]
    public void EachBonusHasItsEffectForItsTimeThenEnds()
    {
        Harness.Game(0);
        Shoot shoot = Harness.Find<Shoot>();

        // Bonus 4 turns on the boost, which slows the game to a timeScale of 0.1. It is off again,
        // with timeScale 1, after the 5 s run.
        Collect(4);
        Assert.True(Movement.Instance.boostOn);
        Assert.Equal(0.1f, Time.timeScale);
        Engine.Run(5f);
        Assert.False(Movement.Instance.boostOn);
        Assert.Equal(1, Time.timeScale);

        Collect(3);
        Assert.True(shoot.shootingBonusActive);
        Assert.Contains("shootBonus", SoundManager.Instance.audioSource.played);
        // With the shooting bonus, one shot fires three bullets. All of them face the ship's
        // forward, and the two side bullets are tilted, so their up vectors differ from the ship's
        // by more than 0.4.
        shoot.Shooting(1, false);
        GameObject[] three = shoot.pooledObjects.Where(b => b.activeSelf).ToArray();
        Assert.Equal(3, three.Length);
        Assert.All(three, b => Assert.True(Vector3.Distance(b.transform.forward, shoot.transform.forward) < 0.01f));
        Assert.Equal(2, three.Count(b => Vector3.Distance(b.transform.up, shoot.transform.up) > 0.4f));
        // With a pool that may not grow and one bullet free, the side bullets are skipped.
        shoot.willGrow = false;
        // Every bullet but the first is made active and the first is freed, so exactly one bullet
        // is free for the next shot.
        shoot.pooledObjects.Skip(1).ToList().ForEach(b => b.SetActive(true));
        shoot.pooledObjects[0].SetActive(false);
        shoot.Shooting(1, false);
        Assert.All(shoot.pooledObjects, b => Assert.True(b.activeSelf));
        Engine.Run(10f);
        Assert.False(shoot.shootingBonusActive);

        // With one bomb taken off, bonus 0 brings the count to 3.
        Bomb.Instance.SetBombAmount(-1);
        Collect(0);
        Assert.Equal(3, Bomb.Instance.currentBomb);

        // Bonus 5 turns on the point bonus and its extra pickup object for a while; both are off
        // after 10 s.
        Collect(5);
        Assert.True(Getter.Instance.pointBonusIsActive);
        Assert.True(Getter.Instance.pointBonusGetter.activeSelf);
        Engine.Run(10f);
        Assert.False(Getter.Instance.pointBonusIsActive);
        Assert.False(Getter.Instance.pointBonusGetter.activeSelf);

        // Bonus 6 turns on exactly one of the three shot bonuses. The test holds for whichever one
        // the Random seed set by Harness picks, and all three are off after 10 s.
        Collect(6);
        Assert.True(Getter.Instance.randShotBonusIsActive);
        Assert.Equal(1, new[] { shoot.frequenceBonusIsActive, shoot.rangeBonusIsActive, shoot.straightBonusIsActive }.Count(b => b));
        Engine.Run(10f);
        Assert.False(shoot.frequenceBonusIsActive || shoot.rangeBonusIsActive || shoot.straightBonusIsActive);
        Assert.False(Getter.Instance.randShotBonusIsActive);
    }

    [Fact]
    public void InMassModePointsAreAmmoThatShotsSpend()
    {
        // Mode 3 is the mass mode, where the score text shows the ammo count and is labelled
        // "ammo".
        Harness.Game(3);
        Assert.Equal("ammo", Harness.Find<ScoreToAmmo>().scoreTxt.text);
        int ammo = Getter.Instance.currentAmmo;
        Assert.Equal("" + ammo, Getter.Instance.scoreTxt.text);

        // The right stick is held for one frame only and then let go, so exactly one shot spends
        // one ammo.
        RightJoystick.held = new Vector3(1, 0, 0);
        Engine.Frame();
        RightJoystick.held = Vector3.zero;
        Assert.Equal(ammo - 1, Getter.Instance.currentAmmo);
        Assert.Equal("" + (ammo - 1), Getter.Instance.scoreTxt.text);

        // In this mode a point refills one ammo instead of adding to the score, which stays 0.
        Getter.Instance.GetPoint();
        Assert.Equal(ammo, Getter.Instance.currentAmmo);
        Assert.Equal(0, Getter.Instance.score);
    }

    [Fact]
    public void MassModeSendsTheNextWaveOnceTheLastIsKilled()
    {
        Harness.Game(3);
        SpawnEnnemi spawn = SpawnEnnemi.Instance;
        // Mass mode shows the charge button, hides the combo and counts one mass game.
        Assert.True(spawn.chargeButton.activeSelf);
        Assert.False(spawn.comboObj.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("MassGames"));
        Engine.Run(0.5f);
        // Half a second in, the first wave holds a single enemy under the wave parent.
        Assert.Equal(1, spawn.parentMassWave.transform.childCount);

        // Killing that one enemy ends the wave, and the next wave raises the saved mass score and
        // the level text to 2.
        Shoot(spawn.parentMassWave.transform.GetChild(0).gameObject);
        Engine.Run(2f);
        Assert.Equal(2, PlayerPrefs.GetInt("MassScore"));
        Assert.Equal("2", spawn.levelTxt.text);
    }

    [Fact]
    public void RushModeScoresEachDiamondAndPlacesTheNextWithAnEnemy()
    {
        // Mode 1, the rush mode, starts with no bombs and one diamond in the scene.
        Harness.Game(1);
        Assert.Equal(0, Bomb.Instance.currentBomb);
        Assert.Equal(1, PlayerPrefs.GetInt("RushGames"));
        GameObject first = Engine.Objects.Single(o => o.name == "RushDiamond(Clone)");
        first.transform.position = GameObject.FindGameObjectWithTag("Getter").transform.position + Vector3.right;
        Engine.Run(1f);

        // Assert.False on the object relies on Unity's bool conversion of objects, which is false
        // once the object is destroyed, so the diamond was taken.
        Assert.False(first);
        Assert.Equal(1, Getter.Instance.score);
        Assert.Equal(1, PlayerPrefs.GetInt("RushScore"));
        // The taken diamond is replaced by exactly one new one, and an enemy from pool 1 comes
        // with it.
        Assert.Single(Engine.Objects, o => o.name == "RushDiamond(Clone)");
        Assert.Contains(EnemyPoolList.Instance.pooledObjects[1], e => e.activeSelf);
    }

    [Fact]
    public void BossModeBringsABossAfterItsWarning()
    {
        Harness.Game(2);
        Assert.Equal(1, PlayerPrefs.GetInt("BossGames"));
        Assert.True(SpawnEnnemi.Instance.bossApproach.activeSelf);
        // Once the warning's spawn interval has run, exactly one active boss is in the scene.
        Engine.Run(SpawnEnnemi.Instance.timeSpawning);
        Assert.Single(Engine.Objects, o => o.GetComponent<BossManager>() != null && o.activeInHierarchy);
    }

    [Fact]
    public void ABossKilledInARegularGameEarnsABossPlayAndShowsItsMission()
    {
        Harness.Game(0);
        GameObject boss = Object.Instantiate(SpawnEnnemi.Instance.bossObj, new Vector3(0, 0, -10000), Quaternion.identity);
        Engine.Frame();
        BossManager manager = boss.GetComponent<BossManager>();
        // The boss starts with 4 satellites. Each is given 1 life so that one bullet kills it.
        Assert.Equal(4, manager.usableEntities.Count);
        // The loop runs over a copy of usableEntities, so it works the same whether or not a kill
        // changes that list.
        foreach (GameObject satellite in manager.usableEntities.ToList())
        {
            satellite.GetComponent<BossEntityManager>().life = 1;
            Shoot(satellite);
        }
        Engine.Frame();
        // Killing the whole boss in a regular game counts the kill, earns a boss-mode play and
        // drops 5 diamonds.
        Assert.Equal(1, PlayerPrefs.GetInt("BossLevelKill"));
        Assert.Equal(1, PlayerPrefs.GetInt("Boss1Kill"));
        Assert.Equal(1, PlayerPrefs.GetInt("BossGamemode"));
        Assert.True(MissionModeDisplay.Instance.bossMission.activeSelf);
        Assert.Equal(5, Engine.Objects.Count(o => o.name == "Diamond(Clone)"));
        // The mission notice is hidden again after about 3 s.
        Engine.Run(3.1f);
        Assert.False(MissionModeDisplay.Instance.bossMission.activeSelf);
    }

    [Fact]
    public void TheFiftiethYellowKillOfARegularGameAddsARushPlayAndShowsItsNotice()
    {
        Harness.Game(0);
        // Fifty yellow kills, one per Shoot call, each at the same spot 10.5 units along z.
        for (int i = 0; i < 50; i++)
        {
            Shoot(Spawn(EnemyPoolList.Instance.indexFront, new Vector3(0, 0, 10.5f)));
        }
        Assert.Equal(1, PlayerPrefs.GetInt("RushGamemode"));
        Assert.True(MissionModeDisplay.Instance.rushMission.activeSelf);
        Engine.Run(3.1f);
        Assert.False(MissionModeDisplay.Instance.rushMission.activeSelf);
    }

    [Fact]
    public void AnEnemyMarkedWithABonusDropsItWhenKilled()
    {
        Harness.Game(0);
        // The marked enemy is the first active one in its pool, so it is the one shot below.
        SpawnEnnemi.Instance.SpawnEnemyWithBonus(EnemyPoolList.Instance.indexFront);
        GameObject enemy = EnemyPoolList.Instance.pooledObjects[EnemyPoolList.Instance.indexFront].First(e => e.activeSelf);
        Shoot(enemy);
        Assert.Equal(1, BonusManager.Instance.nbBonus);
        Assert.Equal(1, GameObject.FindGameObjectWithTag("BonusParent").transform.childCount);
    }

    [Fact]
    public void TheLeftStickAndTheArrowKeysFlyTheShipAroundThePlanet()
    {
        Harness.Game(0);
        Vector3 start = PlayerPosition;
        // Holding the left stick up for 0.5 s moves the ship more than a unit while keeping its
        // distance from the origin to 3 decimals, so it flies around the planet.
        LeftJoystick.held = new Vector3(0, 1, 0);
        Engine.Run(0.5f);
        Assert.True(Vector3.Distance(start, PlayerPosition) > 1);
        Assert.Equal(start.magnitude, PlayerPosition.magnitude, 3);
        Vector3 before = PlayerPosition;
        // One frame with the left arrow pressed moves the ship, but by less than a unit.
        Input.Press(KeyCode.LeftArrow);
        Engine.Frame();
        Assert.True(Vector3.Distance(before, PlayerPosition) < 1);
    }

    [Fact]
    public void TheRightStickFiresBulletsThatKillWhatTheyMeet()
    {
        Harness.Game(0);
        GameObject orbiter = Harness.Named("Orbiter");
        // Three seconds of shooting to the right are enough to kill the object named "Orbiter" and
        // leave a dropped point behind.
        RightJoystick.held = new Vector3(1, 0, 0);
        Engine.Run(3f);
        Assert.False(orbiter);
        Assert.Contains(Engine.Objects, o => o.name == "Point(Clone)");
    }

    [Fact]
    public void TheBombFiresARingAndCoolsDown()
    {
        Harness.Game(0);
        // One bomb fires a ring of 120 bullets, takes the count from 3 to 2, hides the third bomb
        // icon and disables the button until the 2.6 s cooldown is over.
        Bomb.Instance.BombExplosion();
        Shoot shoot = Harness.Find<Shoot>();
        Assert.Equal(120, shoot.bombParentObject.transform.childCount);
        Assert.Equal(2, Bomb.Instance.currentBomb);
        Assert.Equal(1, PlayerPrefs.GetInt("BombeCount"));
        Assert.False(Bomb.Instance.bombs[2].activeSelf);
        Assert.False(Bomb.Instance.bombButton.GetComponent<UnityEngine.UI.Button>().interactable);
        Engine.Run(2.6f);
        Assert.True(Bomb.Instance.bombButton.GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void PauseFreezesTheGameAndResumeWaitsForTheCountdown()
    {
        Harness.Game(0);
        PauseButton pause = Harness.Find<PauseButton>();
        pause.SetPause();
        Assert.Equal(0, Time.timeScale);
        Assert.True(pause.menuPause.activeSelf);
        // Resuming starts a countdown. The game is still stopped after 1 s and running again by
        // 1.6 s.
        pause.SetStart();
        Engine.Run(1f);
        Assert.Equal(0, Time.timeScale);
        Engine.Run(0.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(pause.pauseButton.interactable);
    }

    [Fact]
    public void TheScreenModeSetsThePlanetsOpacityAndHidesTheGamesUi()
    {
        Harness.Game(0);
        PlanetOpacity screen = Harness.Find<PlanetOpacity>();
        // A slider value of 0.3 sets the planet material's alpha to 0.3 and shows "30". SetOK
        // saves the value.
        screen.slider.value = 0.3f;
        screen.OnSliderValueChange();
        Assert.Equal(0.3f, screen.planet.GetComponent<Renderer>().material.color.a);
        Assert.Equal("30", screen.valueTxt.text);
        Assert.StartsWith("Be careful to not confuse", screen.txt.text);
        screen.SetOK();
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("PlanetOpacity"));

        // UIOff and UIOn switch every object in gameUI off and then back on.
        screen.UIOff();
        Assert.All(screen.gameUI, g => Assert.False(g.activeSelf));
        screen.UIOn();
        Assert.All(screen.gameUI, g => Assert.True(g.activeSelf));
    }
}
