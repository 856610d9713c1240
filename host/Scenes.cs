// The start's scenes, built in code instead of scene files: build index 0 is the menu and build
// index 2 the game. Sprites, materials and sounds are blank placeholders named here.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is handed to the engine as its scene builder. It creates every object of the menu or the
/// game directly, wires fields by hand, and leaves the remaining Unity-typed fields to Fill.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The current scene's inactive "Prefabs" root. Menu and Game create it before anything else,
    /// because Common and the prefab builders parent their templates under it, and an inactive
    /// parent keeps them inactive in the hierarchy.
    /// </summary>
    static GameObject prefabs;

    public static void Build(int index)
    {
        // Index 1, and any other index, builds nothing.
        if (index == 0) Menu();
        else if (index == 2) Game();
    }

    // ---------------------------------------------------------------- helpers

    static GameObject Obj(string name, GameObject parent = null, string tag = null)
    {
        var g = new GameObject(name);
        // A parented child gets an identity local transform, so it starts at its parent's origin;
        // At can move it afterwards.
        if (parent)
        {
            g.transform.parent = parent.transform;
            g.transform.localPosition = Vector3.zero;
            g.transform.localRotation = Quaternion.identity;
            g.transform.localScale = Vector3.one;
        }
        if (tag != null) g.tag = tag;
        return g;
    }

    static GameObject At(GameObject g, float x, float y, float z)
    {
        // For a root object the local position is also its world position. At returns the same
        // object so calls can be chained.
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, string tag = null) where T : Component
    {
        return Obj(name, parent, tag).AddComponent<T>();
    }

    // A visible body: a renderer with its material and a trigger sphere of that world radius.
    static GameObject Body(string name, GameObject parent, Material mat, float radius, string tag = null)
    {
        var g = Obj(name, parent, tag);
        g.AddComponent<MeshRenderer>().sharedMaterial = mat;
        // A radius of 0 adds no collider. This is used for the ship, planet, ally, boss and
        // explosion bodies.
        if (radius > 0) g.AddComponent<SphereCollider>().radius = radius;
        return g;
    }

    static GameObject Button(string name, GameObject parent, bool shown = true)
    {
        var g = Obj(name, parent);
        g.AddComponent<Image>();
        g.AddComponent<Button>();
        g.SetActive(shown);
        return g;
    }

    /// <summary>
    /// The result keeps the order of names, so index i is the child named names[i]. Several menu
    /// lists rely on this for their parallel order.
    /// </summary>
    static List<GameObject> Children(GameObject parent, params string[] names) =>
        names.Select(n => Obj(n, parent)).ToList();

    static List<Sprite> Sprites(params string[] names) => names.Select(n => new Sprite(n)).ToList();

    static Material Mat(string name, Color c)
    {
        var m = new Material(name);
        m.color = c;
        return m;
    }

    /// <summary>
    /// Gives every still-empty public field of c whose type is GameObject, Text, Image, Button,
    /// Toggle, Slider, Sprite, Material or AudioClip an element of its own named after the field:
    /// a new child object of c (with that UI component) or a new blank asset. The objects whose
    /// field names are listed in hidden start hidden.
    /// </summary>
    public static T Fill<T>(T c, params string[] hidden) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields that already hold an object are skipped, so anything set by hand must be
            // assigned before Fill is called. Here Object is UnityEngine.Object.
            if (f.GetValue(c) as Object) continue;
            System.Type t = f.FieldType;
            object v = null;
            if (t == typeof(Sprite)) v = new Sprite(f.Name);
            else if (t == typeof(Material)) v = new Material(f.Name);
            else if (t == typeof(AudioClip)) v = new AudioClip(f.Name);
            else if (t == typeof(GameObject) || t == typeof(Text) || t == typeof(Image) || t == typeof(Button)
                     || t == typeof(Toggle) || t == typeof(Slider))
            {
                GameObject g = Obj(f.Name, c.gameObject);
                // Only newly created child objects can be hidden. A hidden name that matches no
                // field, or matches a field of another type, has no effect.
                if (hidden.Contains(f.Name)) g.SetActive(false);
                if (t == typeof(GameObject)) v = g;
                else if (t == typeof(Text)) v = g.AddComponent<Text>();
                else if (t == typeof(Image)) v = g.AddComponent<Image>();
                else if (t == typeof(Button)) v = g.AddComponent<Button>();
                else if (t == typeof(Toggle)) v = g.AddComponent<Toggle>();
                else v = g.AddComponent<Slider>();
            }
            // Fields of any other type, such as lists and numbers, keep their values.
            if (v != null) f.SetValue(c, v);
        }
        return c;
    }

    // ---------------------------------------------------------------- shared by both scenes

    static readonly string[] ShipNames = { "Falcon", "Arrow", "Comet" };
    /// <summary>
    /// The ship, planet and music names feed both the menu's sprite lists and SetCustom's object
    /// lists, in the same order, so entry i of each names the same item.
    /// </summary>
    static readonly string[] PlanetNames = { "Terra", "Magma", "Glacier" };
    static readonly string[] MusicNames = { "Orbit", "Nebula", "Pulse" };
    static readonly string[] ColorNames = { "White", "Red", "Blue", "Gold" };
    /// <summary>
    /// ColorValues pairs with ColorNames by index, so "Gold" is Color.yellow.
    /// </summary>
    static readonly Color[] ColorValues = { Color.white, Color.red, Color.blue, Color.yellow };
    // UseUpgrade spends the upgrades by their English names.
    static readonly string[] UpgradeNames = { "Shield", "Bomb", "Speed", "Ally", "Random bonus" };

    // Sound, settings, language, error text and the saved ship, planet, colour and music.
    static SetCustom Common(GameObject shipParent = null, GameObject planetParent = null)
    {
        var sound = Add<SoundManager>("SoundManager");
        // The AudioSource and the music object are assigned before Fill(sound), and Fill leaves
        // assigned fields alone.
        sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
        var music = Obj("Music");
        AudioSource musicSource = music.AddComponent<AudioSource>();
        sound.musicListener = music;
        Fill(sound);

        Add<LanguageManager>("LanguageManager");
        // AddError's errorTxt starts hidden.
        Fill(Add<AddError>("AddError"), "errorTxt");

        var settings = Obj("Settings");
        Fill(Add<ActiveExplosions>("ExplosionsSetting", settings));
        Fill(Add<ActiveVibrations>("VibrationsSetting", settings));
        var mute = Add<SetSoundMute>("SoundMute", settings);
        // The mute setting controls the same two AudioSources used by the sound manager and the
        // music object.
        mute.soundSource = sound.audioSource;
        mute.musicSource = musicSource;
        Fill(mute);

        var custom = Add<SetCustom>("Custom");
        custom.soundManager = music;
        // Both parents stay null in the menu. The game passes the player's ship and a root
        // "PlanetModel" object.
        custom.shipParent = shipParent;
        custom.planetParent = planetParent;
        // Each ship and planet template gets its own material named after it. They have no
        // collider and sit under the inactive prefabs root, so they must be created after that
        // root exists.
        foreach (string n in ShipNames) custom.shipObj.Add(Body(n, prefabs, new Material(n), 0));
        foreach (string n in PlanetNames)
        {
            GameObject p = Body(n, prefabs, new Material(n), 0);
            // Scale 20 matches the scale of the game's planet.
            p.transform.localScale = Vector3.one * 20;
            custom.planetObj.Add(p);
        }
        // One material per colour name, coloured from ColorValues at the same index.
        for (int i = 0; i < ColorNames.Length; i++) custom.colorObj.Add(Mat(ColorNames[i], ColorValues[i]));
        custom.musicObj.AddRange(MusicNames);
        Fill(custom);
        return custom;
    }

    // ---------------------------------------------------------------- build index 0: the menu

    static void Menu()
    {
        // Must come first: Common, called two lines below, parents its templates under this root.
        prefabs = Obj("Prefabs");
        prefabs.SetActive(false);

        Add<EZ_TimeInitialize>("EZ_Time");
        Add<GetGoogleTime>("ServerTime");
        Common();

        // likeTab and loadingPanel start hidden.
        Fill(Add<ClickPlayButton>("Play"), "likeTab");
        Fill(Add<LoadingSceneAsync>("Loading"), "loadingPanel");

        var modes = Add<GamemodeMenu>("Modes");
        GameObject modesPanel = Obj("gamemodeMenu", modes.gameObject);
        modes.gamemodeMenu = modesPanel;
        // The three mode lists are parallel: index 0 is Rush, 1 Boss and 2 Mass. price holds 10,
        // 15 and 20 in the same order.
        modes.gamemodeMenus = Children(modesPanel, "RushMenu", "BossMenu", "MassMenu");
        modes.menuEN = Children(modesPanel, "RushEN", "BossEN", "MassEN");
        modes.menuFR = Children(modesPanel, "RushFR", "BossFR", "MassFR");
        modes.price = new List<int> { 10, 15, 20 };
        Fill(modes);

        var shop = Add<CustomizeMenu>("Customize");
        shop.shipSprite = Sprites(ShipNames);
        shop.planetSprite = Sprites(PlanetNames);
        shop.musicSprite = Sprites(MusicNames);
        shop.colorSprite = Sprites(ColorNames);
        // Each price list runs parallel to its sprite list: three ships, three planets, three
        // music tracks and four colours. Entry 0 of each costs 0.
        shop.shipPrice = new List<int> { 0, 20, 40 };
        shop.planetPrice = new List<int> { 0, 15, 30 };
        shop.musicPrice = new List<int> { 0, 10, 20 };
        shop.colorPrice = new List<int> { 0, 5, 5, 10 };
        shop.lotteryAllPrice = 10;
        shop.lotteryShipPrice = 15;
        shop.lotteryPlanetPrice = 12;
        shop.lotteryMusicPrice = 8;
        shop.lotteryColorPrice = 5;
        // The lock sprites, price objects, unlock buttons and select buttons of all four
        // categories start hidden.
        Fill(shop, "lockSpriteShip", "lockSpritePlanet", "lockSpriteMusic", "lockSpriteColor",
             "priceShipObj", "pricePlanetObj", "priceMusicObj", "priceColorObj",
             "unlockShipButton", "unlockPlanetButton", "unlockMusicButton", "unlockColorButton",
             "selectShipButton", "selectPlanetButton", "selectMusicButton", "selectColorButton");

        var effect = Add<UnlockObjectEffect>("UnlockEffect");
        effect.speed = 300;
        effect.objectContainer = Obj("objectContainer", effect.gameObject);
        // Hiding this container also keeps the two containers created below it inactive in the
        // hierarchy.
        effect.objectContainer.SetActive(false);
        effect.unlockedObjectContainer = Obj("unlockedObjectContainer", effect.objectContainer);
        effect.unlockedColorShipContainer = Obj("unlockedColorShipContainer", effect.objectContainer);
        Fill(effect, "OKButton", "unlockTxt");

        var upgrades = Add<UpgradeManager>("Upgrades");
        string[] fr = { "Bouclier", "Bombe", "Vitesse", "Allié", "Bonus aléatoire" };
        string[] effectEn = { "Blocks one hit", "Drops a bomb bonus", "Faster ship for 60 s", "An ally ship", "Drops a random bonus" };
        string[] effectFr = { "Bloque un coup", "Donne un bonus bombe", "Vaisseau plus rapide 60 s", "Un vaisseau allié", "Donne un bonus au hasard" };
        // fr, effectEn and effectFr must keep the length and order of UpgradeNames. Prices come
        // out as 2, 3, 4, 5 and 6, from Shield to Random bonus.
        for (int i = 0; i < UpgradeNames.Length; i++)
        {
            var u = Add<Upgrade>(UpgradeNames[i], upgrades.gameObject);
            u.upgradeImage = new Sprite(UpgradeNames[i]);
            u.upgradeNameEn = UpgradeNames[i];
            u.upgradeNameFr = fr[i];
            u.upgradeEffectEn = effectEn[i];
            u.upgradeEffectFr = effectFr[i];
            u.upgradePrice = 2 + i;
            upgrades.upgrades.Add(u);
        }
        Fill(upgrades);

        var stats = Add<StatsMenu>("Stats");
        // Five panels, and five titles per language, all in the same order.
        stats.statsMenus = Children(stats.gameObject, "GeneralStats", "ShopStats", "BonusStats", "KillStats", "ModeStats");
        stats.statsMenusTitleEn = new List<string> { "General", "Shop", "Bonus", "Kills", "Modes" };
        stats.statsMenusTitleFr = new List<string> { "Général", "Boutique", "Bonus", "Ennemis", "Modes" };
        Fill(stats);

        var logs = Add<DevLogs>("DevLogs");
        GameObject logPanel = Obj("DevLogMenu", logs.gameObject);
        logPanel.SetActive(false);
        logs.DevLogMenu = logPanel;
        logs.DevLogsMenu = Children(logPanel, "Update1", "Update2", "Update3");
        // Every note starts hidden, and only Update3 (i == 2) is active, inside a panel that is
        // itself hidden.
        for (int i = 0; i < 3; i++)
        {
            logs.enTxt.Add(Obj("NotesEN" + (i + 1), logs.DevLogsMenu[i]));
            logs.frTxt.Add(Obj("NotesFR" + (i + 1), logs.DevLogsMenu[i]));
            logs.enTxt[i].SetActive(false);
            logs.frTxt[i].SetActive(false);
            logs.DevLogsMenu[i].SetActive(i == 2);
        }
        Fill(logs);

        var tapToPlay = Add<Text>("TapToPlay");
        tapToPlay.text = "Tap to play";
        // TextLanguageManage sits on the text's own object, and the English text is shown to start
        // with.
        var words = tapToPlay.gameObject.AddComponent<TextLanguageManage>();
        words.en = "Tap to play";
        words.fr = "Touchez pour jouer";
        // BlinkTxt is given the text's GameObject, not its Text component.
        Add<BlinkTxt>("Blink").txt = tapToPlay.gameObject;

        var planet = Add<SimpleRotator>("MenuPlanet");
        planet.y = true;
        planet.plus = true;
        planet.speed = 10;
        Add<RandomRot>("MenuAsteroid").speed = 30;

        Add<QuitApp>("Quit");
        Add<ResetData>("Reset");
    }

    // ---------------------------------------------------------------- build index 2: the game

    const float R = 10.3f; // the ship's height above the planet's centre (the planet's radius is 10)

    static GameObject Enemy(string name, Material mat, GameObject bonus, float scale, System.Action<EnnemyManager> role)
    {
        // Every enemy starts from these shared values. role runs last, so it can override any of
        // them; for example, FastFollower sets Speed to 25 instead of 20.
        GameObject g = Body(name, prefabs, mat, 1);
        g.transform.localScale = Vector3.one * scale;
        var e = g.AddComponent<EnnemyManager>();
        e.Speed = 20;
        e.gravity = true;
        e.ennemiDamage = 1;
        e.nbPointInstancied = 3;
        e.bonus = bonus;
        e.permileBonusSpawn = 40;
        e.permileDiamondSpawn = 80;
        e.multiplicator = 0.1f;
        e.tickTime = 1;
        e.blackHoleTime = 8;
        e.nbEntiteBlackSpawn = 3;
        role(e);
        return g;
    }

    static GameObject Pickup(string name, Material mat, System.Action<Point> kind)
    {
        // Pickups get a 0.25 trigger sphere, and kind sets which pickup flag is on.
        GameObject g = Body(name, prefabs, mat, 0.25f);
        var p = g.AddComponent<Point>();
        p.speed = 15;
        p.distTake = 0.3f;
        p.timeToDestroy = 5;
        kind(p);
        return g;
    }

    static GameObject BonusPrefab(string name, Material mat, System.Action<Bonus> kind)
    {
        // Every bonus gets a Halo and the same timings. kind then turns on its single bonus flag.
        GameObject g = Body(name, prefabs, mat, 0.3f);
        g.AddComponent<Halo>();
        var b = g.AddComponent<Bonus>();
        b.speed = 10;
        b.distTake = 0.3f;
        b.speedBonusTime = 5;
        b.shotBonusTime = 10;
        b.pointBonusTime = 10;
        b.randShotBonusTime = 10;
        kind(b);
        return g;
    }

    static GameObject BossPrefab(List<GameObject> chasers, Material purple, Material white, Material black, GameObject diamond)
    {
        // The boss body has no collider of its own. Its Shield child, created below, carries a
        // radius 1 sphere.
        GameObject boss = Body("Boss", prefabs, purple, 0);
        var bm = boss.AddComponent<BossManager>();
        bm.speed = 15;
        bm.sphereSnap = 2;
        bm.purple = purple;
        bm.white = white;
        bm.black = black;
        bm.diamond = diamond;
        bm.particulInObj = Obj("particulInObj", boss);
        bm.particulInObj.AddComponent<ParticleSystem>();
        bm.particulOutObj = Obj("particulOutObj", boss);
        bm.particulOutObj.AddComponent<ParticleSystem>();
        Body("Shield", boss, black, 1f).AddComponent<BossShield>();
        // Sixteen life sprites; every satellite starts by showing the last one, BossLife15.
        List<Sprite> lifeSprites = Enumerable.Range(0, 16).Select(i => new Sprite("BossLife" + i)).ToList();
        var rings = new GameObject[4];
        for (int k = 0; k < 4; k++)
        {
            rings[k] = Obj("Ring" + k, boss);
            for (int j = 0; j < 4; j++)
            {
                // Ring k has radius 1.6 + 0.6k. Its four satellites sit 90° apart, and each ring
                // is turned 45° from the one before. Example: k = 1, j = 0 gives 45° and r = 2.2,
                // so the satellite sits near (1.56, 1.56, 0) in its ring.
                float a = (j * 90 + k * 45) * Mathf.Deg2Rad, r = 1.6f + 0.6f * k;
                // Satellites are numbered 4k + j, from 0 to 15, and added to entities ring by
                // ring, innermost first.
                GameObject sat = At(Body("Satellite" + (4 * k + j), rings[k], purple, 2.5f), r * Mathf.Cos(a), r * Mathf.Sin(a), 0);
                var be = sat.AddComponent<BossEntityManager>();
                be.boss = boss;
                be.lifeDisplay = Obj("lifeDisplay", sat);
                be.lifeDisplay.AddComponent<SpriteRenderer>().sprite = lifeSprites[15];
                be.speed = 1;
                be.mat = purple;
                be.black = black;
                be.white = white;
                be.lifeSprite = lifeSprites;
                be.ennemiesPrefab = chasers;
                be.timeForWave = 1;
                bm.entities.Add(sat);
            }
        }
        // levelZero to levelThree are the rings from the innermost outward.
        bm.levelZero = rings[0];
        bm.levelOne = rings[1];
        bm.levelTwo = rings[2];
        bm.levelThree = rings[3];
        return boss;
    }

    static void Game()
    {
        prefabs = Obj("Prefabs");
        prefabs.SetActive(false);

        Material white = Mat("White", Color.white), black = Mat("Black", Color.black), purple = Mat("Purple", new Color(0.5f, 0, 1, 1));
        Material pink = Mat("Pink", new Color(1, 0.4f, 0.7f, 1)), green = Mat("Green", Color.green), red = Mat("Red", Color.red);
        Material yellow = Mat("Yellow", Color.yellow), blue = Mat("Blue", Color.blue), orange = Mat("Orange", new Color(1, 0.5f, 0, 1));
        Material violet = Mat("Violet", new Color(0.6f, 0.2f, 0.8f, 1)), cyan = Mat("Cyan", new Color(0, 1, 1, 1));

        // Prefabs: pickups, the seven bonuses, the enemies in EnemyPoolList's index order, the boss.
        GameObject point = Pickup("Point", white, p => p.isPoint = true);
        GameObject diamond = Pickup("Diamond", cyan, p => p.isDiamond = true);
        GameObject rushDiamond = Pickup("RushDiamond", cyan, p => p.isRushPoint = true);
        GameObject lifeBonus = BonusPrefab("LifeBonus", pink, b => b.lifeBonus = true);
        GameObject halfLifeBonus = BonusPrefab("HalfLifeBonus", red, b => b.halfLifeBonus = true);
        GameObject shotBonus = BonusPrefab("ShotBonus", blue, b => b.shotBonus = true);
        GameObject bombBonus = BonusPrefab("BombBonus", yellow, b => b.bombBonus = true);
        GameObject speedBonus = BonusPrefab("SpeedBonus", green, b => b.speedBonus = true);
        GameObject pointBonus = BonusPrefab("PointBonus", orange, b => b.pointBonus = true);
        GameObject randShotBonus = BonusPrefab("RandShotBonus", violet, b => b.randShotBonus = true);
        // This order is the pool order. The index fields set on EnemyPoolList below, and the
        // material list given to SpawnEnnemi, must change with it.
        var enemies = new List<GameObject>
        {
            Enemy("Follower", pink, lifeBonus, 1, e => e.follower = true),  // 0
            Enemy("FastFollower", green, speedBonus, 1, e => { e.followerR = true; e.Speed = 25; }),  // 1
            Enemy("Tick", blue, shotBonus, 1, e => e.tick = true),  // 2
            Enemy("Rander", orange, pointBonus, 1, e => e.rander = true),  // 3
            Enemy("Front", yellow, bombBonus, 1, e => e.front = true),  // 4
            Enemy("BlackHole", white, null, 1.5f, e => e.blackHole = true),  // 5
            Enemy("SmallFollower", red, halfLifeBonus, 0.7f, e => e.followerSmall = true),  // 6
            Enemy("Meteorite", violet, randShotBonus, 1.2f, e => { }),  // 7
        };
        // Each enemy gets its own list of the first seven prefabs, so Meteorite is left out.
        // smallFollower is always the prefab at index 6.
        foreach (GameObject e in enemies)
        {
            var em = e.GetComponent<EnnemyManager>();
            em.ennemysPrefabs = enemies.Take(7).ToList();
            em.smallFollower = enemies[6];
            em.diamond = diamond;
            em.white = white;
            em.purple = purple;
        }
        // Boss satellites spawn from the first five enemies, Follower to Front.
        GameObject boss = BossPrefab(enemies.Take(5).ToList(), purple, white, black, diamond);
        GameObject bullet = Body("Bullet", prefabs, white, 0.3f, "PlayerBullet");
        var pb = bullet.AddComponent<PlayerBullet>();
        pb.speed = 150;
        pb.bulletTime = 1.2f;
        GameObject explosion = Body("Explosion", prefabs, white, 0);
        explosion.AddComponent<ParticleSystem>();

        // The pools start first (the modes spawn from Start), then the planet with SpawnEnnemi, and
        // after it the scripts that read its game mode in Start.
        GameObject enemyParent = Obj("Enemies", null, "EnnemyContainer");
        var pool = enemyParent.AddComponent<EnemyPoolList>();
        pool.enemies = enemies;
        pool.pooledAmount = 10;
        pool.indexFollower = 0;
        pool.indexFastFollower = 1;
        pool.indexTick = 2;
        pool.indexRand = 3;
        pool.indexFront = 4;
        pool.indexBlackHole = 5;
        pool.indexSmallFollower = 6;
        pool.indexMeteorite = 7;
        var points = Add<PointSpawner>("Points");
        points.pooledObject = point;
        points.pooledAmount = 40;
        Add<ExplosionSpawnerPool>("Explosions").pooledObject = explosion;
        Add<BonusManager>("Bonuses", null, "BonusParent").nbBonusMax = 3;
        // The planet has a renderer but no collider. With scale 20, the ship's height R places the
        // ship just outside it.
        GameObject planet = Obj("Planet", null, "Sphere");
        planet.transform.localScale = Vector3.one * 20;
        planet.AddComponent<MeshRenderer>().sharedMaterial = Mat("PlanetMat", new Color(0.3f, 0.3f, 0.3f, 1));
        // SpawnEnnemi is added here but configured further down, once the objects it refers to
        // exist.
        var spawn = planet.AddComponent<SpawnEnnemi>();

        // The player: the pivot turns about the planet's centre and carries the ship at height R.
        GameObject pivot = Obj("Pivot");
        // Mover, ship, shooter and getter all sit at the same point, (0, 0, -R), under the pivot.
        GameObject mover = At(Obj("Mover", pivot, "Mover"), 0, 0, -R);
        GameObject ship = At(Body("Ship", pivot, white, 0.3f, "Player"), 0, 0, -R);
        GameObject shooter = At(Obj("Shooter", pivot, "Shooter"), 0, 0, -R);
        GameObject getterObj = At(Obj("Getter", pivot, "Getter"), 0, 0, -R);
        // The getter carries trigger spheres of radius 2.5 on itself, plus 5, 12 and 5 on its
        // three tagged children.
        getterObj.AddComponent<SphereCollider>().radius = 2.5f;
        Obj("PointGetter", getterObj, "PointGetter").AddComponent<SphereCollider>().radius = 5;
        GameObject pointBonusGetter = Obj("PointBonusGetter", getterObj, "PointBonusGetter");
        pointBonusGetter.AddComponent<SphereCollider>().radius = 12;
        Obj("BonusDisplayDetect", getterObj, "BonusDisplayDetect").AddComponent<SphereCollider>().radius = 5;
        var left = Add<LeftJoystick>("LeftPad");
        var right = Add<RightJoystick>("RightPad");

        var move = mover.AddComponent<Movement>();
        move.speed = 60;
        move.up = KeyCode.UpArrow;
        move.down = KeyCode.DownArrow;
        move.right = KeyCode.RightArrow;
        move.left = KeyCode.LeftArrow;
        move.sphere = planet;
        move.ship = ship;
        move.rotSpeed = 5;
        move.accelValue = 100;
        move.decelValue = 120;
        move.joystickOn = true;
        move.leftController = left;
        move.green = Color.green;
        // reactorObj starts hidden.
        Fill(move, "reactorObj");

        GameObject bombButton = Button("BombButton", null);
        var shoot = shooter.AddComponent<Shoot>();
        shoot.ship = ship;
        shoot.bullet = bullet;
        // The same bullet template serves both as bullet and as pooledObject.
        shoot.pooledObject = bullet;
        shoot.shootingFrequence = 0.1f;
        shoot.rightController = right;
        shoot.container = Obj("Bullets");
        shoot.bombParentObject = Obj("BombBullets");
        shoot.bombTime = 0.8f;
        var bomb = shooter.AddComponent<Bomb>();
        // startBomb 3 matches the three icons, Bomb1 to Bomb3.
        bomb.startBomb = 3;
        bomb.bombButton = bombButton;
        GameObject bombIcons = Obj("BombIcons");
        bombIcons.AddComponent<RushModeUnenable>().isBomb = true;
        bomb.bombs = Children(bombIcons, "Bomb1", "Bomb2", "Bomb3");

        var getter = getterObj.AddComponent<Getter>();
        getter.pointBonusGetter = pointBonusGetter;
        getter.currentAmmo = 50;
        getter.scoreTxt = Add<Text>("Score");
        var scoreLabel = Add<ScoreToAmmo>("ScoreLabel");
        scoreLabel.scoreTxt = scoreLabel.gameObject.AddComponent<Text>();
        scoreLabel.scoreTxt.text = "score";

        GameObject massWave = Obj("MassWave");

        // The game's screen.
        var combo = Obj("Combo");
        var multi = Add<Multiplicator>("Multiplicator");
        multi.xObj = Obj("xObj", combo);
        multi.xTxt = multi.xObj.AddComponent<Text>();
        GameObject pauseButton = Button("PauseButton", null);
        var pause = Add<PauseButton>("Pause");
        // PauseButton is given the Button component rather than its object, together with both
        // joysticks.
        pause.pauseButton = pauseButton.GetComponent<Button>();
        pause.leftJoystick = left;
        pause.rightJoystick = right;
        Fill(pause, "menuPause", "thxTxt");

        // The speed shot and charge ammo buttons start hidden. LifeDisplay and SpawnEnnemi are
        // given both objects.
        var speedShot = Button("SpeedShotButton", null, false).AddComponent<SpeedShotButton>();
        Fill(speedShot, "conseilTxt");
        GameObject chargeButton = Button("ChargeAmmoButton", null, false);

        var life = Add<LifeDisplay>("Lives");
        life.startLife = 3;
        GameObject hearts = Obj("Hearts");
        // Three heart images, matching startLife 3.
        for (int i = 0; i < 3; i++) life.hearts.Add(Add<Image>("Heart" + (i + 1), hearts));
        life.speedShotButton = speedShot.gameObject;
        life.chargeAmmoButton = chargeButton;
        life.pauseButton = pause;
        Fill(life, "shield", "gameOverPanel");

        spawn.ennemys = enemies;
        spawn.difficulty = 2;
        spawn.bossObj = boss;
        spawn.timeSpawning = 1.5f;
        spawn.distFromPlayer = 3;
        spawn.fromSpace = true;
        spawn.distFromSpace = 13;
        spawn.tutoTimeWait = 5;
        // The materials follow the enemy list's order, from pink for Follower to violet for
        // Meteorite.
        spawn.ennemysMaterial = new List<Material> { pink, green, blue, orange, yellow, white, red, violet };
        // Each entry builds a new Material from the matching one, so tmpMaterial holds different
        // objects from ennemysMaterial.
        spawn.tmpMaterial = spawn.ennemysMaterial.Select(m => new Material(m)).ToList();
        spawn.pauseButton = pauseButton;
        spawn.bombButton = bombButton;
        spawn.rPad = right.gameObject;
        spawn.lPad = left.gameObject;
        spawn.rushDiamond = rushDiamond;
        spawn.whiteMat = white;
        spawn.yellowBonus = bombBonus;
        spawn.greenBonus = speedBonus;
        spawn.redBonus = halfLifeBonus;
        spawn.pinkBonus = lifeBonus;
        Vector3[] sides = { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back };
        // Six mass spawners sit 13 units out along each axis; for example, Vector3.up gives (0,
        // 13, 0). This is the same distance as distFromSpace.
        foreach (Vector3 side in sides) spawn.spawnersMass.Add(At(Obj("MassSpawner"), side.x * 13, side.y * 13, side.z * 13).transform);
        spawn.parentMassWave = massWave;
        spawn.comboObj = combo;
        spawn.chargeButton = chargeButton;
        spawn.speedShotButton = speedShot.gameObject;
        Fill(spawn, "buttonTuto", "bossApproach", "opening", "openingOk", "rushModeTuto", "activeRushBonusButton",
             "massMode", "plusFiveAmmoTxt");

        // Common runs here, after the game's prefabs root exists, so the SetCustom templates go
        // under it.
        Common(ship, Obj("PlanetModel"));

        var upgrade = Add<UseUpgrade>("UseUpgrade");
        GameObject upgradeButtons = Obj("UpgradeButtons", upgrade.gameObject);
        upgradeButtons.AddComponent<RushModeUnenable>();
        upgrade.shield = Button("ShieldUpgrade", upgradeButtons);
        upgrade.bomb = Button("BombUpgrade", upgradeButtons);
        upgrade.speed = Button("SpeedUpgrade", upgradeButtons);
        upgrade.ally = Button("AllyUpgrade", upgradeButtons);
        upgrade.randomBonus = Button("RandomBonusUpgrade", upgradeButtons);
        // These names come from the same array as the menu's Upgrade.upgradeNameEn values, so both
        // scenes refer to each upgrade by the same string.
        upgrade.shieldNamePPref = UpgradeNames[0];
        upgrade.bombNamePPref = UpgradeNames[1];
        upgrade.speedNamePPref = UpgradeNames[2];
        upgrade.allyNamePPref = UpgradeNames[3];
        upgrade.randBonusNamePPref = UpgradeNames[4];
        upgrade.allyObj = Obj("Ally", pivot);
        upgrade.allyObj.SetActive(false);
        // The ally ship sits one unit to the side of the ship's spot under the pivot, inside the
        // hidden ally object.
        upgrade.allyShip = At(Body("AllyShip", upgrade.allyObj, white, 0), 1, 0, -R);
        upgrade.bonusObj = new List<GameObject> { bombBonus, lifeBonus, halfLifeBonus, shotBonus, speedBonus, pointBonus, randShotBonus };
        Fill(upgrade, "unlockDebug", "speedDebugParticleObj");

        // The camera turns with the ship's heading.
        var cam = At(Obj("Camera", pivot), 0, 0, -30).AddComponent<FollowRotation>();
        cam.objectToFollow = mover;
        cam.z = true;
        cam.rotSpeed = 0.05f;

        // A small orbiter a little to the ship's right, in the line of fire of "stick right 1 0".
        GameObject orbitCentre = At(Obj("OrbiterCentre"), R * Mathf.Sin(25 * Mathf.Deg2Rad), 0, -R * Mathf.Cos(25 * Mathf.Deg2Rad));
        GameObject orbiter = Body("Orbiter", null, red, 0.3f);
        orbiter.transform.position = orbitCentre.transform.position + new Vector3(0, 0.4f, 0);
        var small = orbiter.AddComponent<FollowerSmall>();
        small.life = 3;
        small.nbPointInstancied = 3;
        small.point = point;
        small.parent = orbitCentre;

        var opacity = Add<PlanetOpacity>("ScreenMode");
        opacity.planet = planet;
        // This list reads spawn.levelTxt, which this method never assigns by hand, so it must stay
        // after Fill(spawn).
        opacity.gameUI = new List<GameObject> { pauseButton, bombButton, bombIcons, getter.scoreTxt.gameObject, scoreLabel.gameObject,
                                               hearts, upgradeButtons, combo, spawn.levelTxt.gameObject };
        Fill(opacity);
        // The three mission displays start hidden.
        Fill(Add<MissionModeDisplay>("Missions"), "rushMission", "bossMission", "massMission");

        // The tutorial's steps; its buttons pass the next step and spawn an enemy to practise on.
        var tuto = Add<Tutorial>("Tutorial");
        // All five tutorial steps start hidden.
        foreach (string step in new[] { "TutoMove", "TutoShoot", "TutoBomb", "TutoBonus", "TutoEnd" })
            Obj(step, tuto.gameObject).SetActive(false);

        // Root UI objects, each tagged with its own name.
        Add<Text>("BonusEffectTxt", null, "BonusEffectTxt");
        Add<Image>("BonusEffectBackground", null, "BonusEffectBackground");
    }
}
