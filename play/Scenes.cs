/*
 * Registers a builder for each scene name. Each builder creates the scene's objects in code and
 * fills the fields their scripts read. Templates are marked as prefabs, and live objects get them
 * through their fields. Register makes Assets run before every builder, but Assets fills Resources
 * only once. Level assembles a whole playable level: UI and managers, background, player with
 * weapons and skills, and a SceneSetup holding waves, free ships, a gift box, asteroids and a
 * boss.
 */
using System;
using System.Linq;
using System.Reflection;
using Belranix.SceneLoader;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as its Unity scene would hold it: the objects, every field their scripts
/// read as the inspector would set it, and the prefabs, kept out of the scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This is used only when the SANALYTICS_URL environment variable is unset.
    /// </summary>
    public const string AnalyticsAddress = "http://127.0.0.1:8765/";

    public static void RegisterAll()
    {
        Register("Title", Title);
        // The Stage scene holds only a camera and the StageHandler that the stage buttons call.
        Register("Stage", () => { Camera(); Comp<StageHandler>("Stage"); });
        Register("Market", Market);
        Register("FreeCoin", () => Camera());
        for (int i = 0; i < Config.maxStage; i++)
        {
            // This copies the loop variable, because the for-loop shares one i across iterations
            // and every lambda would otherwise see maxStage.
            int level = i;
            Register("Scene" + i, () => Level(level));
        }
    }

    /// <summary>Every scene may load the resources, so they are registered with the first one built.</summary>
    static void Register(string name, Action builder) =>
        Engine.RegisterScene(name, () => { Assets(); builder(); });

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // The parent is set before localPosition is zeroed, so the child sits at its parent's
        // origin.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(active);
        return go;
    }

    static T Comp<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Obj(name, parent, active).AddComponent<T>();

    static GameObject At(GameObject go, float x, float y, float z = 0)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>Sets a field the script declares; a field it lacks is left, as the inspector would.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field)?.SetValue(target, value);

    /// <summary>
    /// For example, Sprites("shot", 3) makes sprites named shot0, shot1 and shot2.
    /// </summary>
    static Sprite[] Sprites(string name, int count) =>
        Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();

    static GameObject Body(string name, float radius, string tag = null)
    {
        GameObject go = Obj(name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Collider2D>().radius = radius;
        // Trigger handlers test these tags; BoxGift and EnemyBulletController react only to
        // "Player".
        if (tag != null) go.tag = tag;
        return go;
    }

    static GameObject Effect(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<ParticleSystem>();
        return go;
    }

    /// <summary>The resources every scene may load: the SoundManager prefab and blank sprites.</summary>
    static void Assets()
    {
        // Once SoundManager is loadable, later scene builds return here without registering
        // anything again.
        if (Resources.Load("SoundManager") != null) return;
        Resources.Register("SoundManager", Engine.MarkPrefab(Sounds().gameObject));
        // Boss avatars are numbered from 1 to maxStage. Backgrounds are registered under both
        // "bg0".."bg3" and "bg/0".."bg/3".
        for (int i = 1; i <= Config.maxStage; i++)
            Resources.Register("bossavatar/bossavatar" + i, new Sprite("bossavatar" + i));
        for (int i = 0; i <= 3; i++)
        {
            Resources.Register("bg" + i, new Sprite("bg" + i));
            Resources.Register("bg/" + i, new Sprite("bg/" + i));
        }
    }

    static void Camera()
    {
        At(Obj("Main Camera"), 0, 0, -10).AddComponent<Camera>();
    }

    /// <summary>A SoundManager with an AudioSource, named after its field, for each of its fields.</summary>
    static SoundManager Sounds()
    {
        var sounds = Comp<SoundManager>("SoundManager");
        // Each public AudioSource field gets its own child object, named after the field.
        foreach (FieldInfo f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            f.SetValue(sounds, Comp<AudioSource>(f.Name, sounds.gameObject));
        return sounds;
    }

    static GiftBoxHandler GiftBox(GameObject parent)
    {
        // The panel starts hidden, with its gift shown and its thanks part hidden.
        var gift = Comp<GiftBoxHandler>("GiftBoxPanel", parent, false);
        gift.giftObject = Obj("Gift", gift.gameObject);
        gift.thankyouObject = Obj("Thanks", gift.gameObject, false);
        return gift;
    }

    static void Title()
    {
        Camera();
        Sounds();
        Comp<Lang>("Lang");
        Comp<PeltaLorAdsService>("PeltaLorAdsService");
        var analytics = Comp<SAnalytics>("SAnalytics");
        analytics.gameIDAndroid = 1001;
        analytics.gameIDIOS = 1002;
        analytics.APIURL = Environment.GetEnvironmentVariable("SANALYTICS_URL") ?? AnalyticsAddress;
        Comp<bl_SceneLoader>("SceneLoader");

        var canvas = Comp<TitleCanvasHandler>("Canvas");
        GameObject ui = canvas.gameObject;
        // The title panels start hidden. Only the gift button is visible at first.
        canvas.settingPanel = Obj("SettingPanel", ui, false);
        canvas.toggleSound = Comp<Toggle>("ToggleSound", canvas.settingPanel);
        canvas.toggleMusic = Comp<Toggle>("ToggleMusic", canvas.settingPanel);
        canvas.giftBoxPanel = GiftBox(ui).gameObject;
        canvas.quitBox = Comp<QuitBoxHandler>("QuitBox", ui, false).gameObject;
        canvas.langPanel = Obj("LangPanel", ui, false);
        canvas.PeltaLorAdsPanel = Obj("AdsPanel", ui, false);
        canvas.rewardAdsButton = Obj("RewardAdsButton", ui, false);
        canvas.giftBoxButton = Obj("GiftButton", ui);
        canvas.admobOb = Engine.MarkPrefab(Obj("AdmobAds"));
        canvas.admobOb.AddComponent<AdmobAds>();
    }

    /// <summary>A box for each of the Player's seven weapons, priced as WeaponRefManager.canUpgradeWeapon prices them.</summary>
    static void Market()
    {
        Camera();
        var market = Comp<MarketHandler>("Canvas");
        // Price i belongs to weapon i, so weapon 0 is free.
        int[] prices = { 0, 2000, 4000, 6000, 10000, 15000, 16000 };
        market.weaponBoxes = prices.Select((price, i) =>
        {
            var box = Comp<WeaponBox>("WeaponBox" + i, market.gameObject);
            box.price = price;
            box.mainBtn = box.gameObject.AddComponent<Button>();
            box.coinGO = Obj("Coin" + i, box.gameObject);
            box.txtCoin = Comp<Text>("Price" + i, box.gameObject);
            box.txtEquip = Comp<Text>("Equip" + i, box.gameObject);
            return box;
        }).ToArray();
        // The back button has no script, so "click BackButton ClickBack" climbs to the Canvas
        // parent and calls MarketHandler.ClickBack.
        Obj("BackButton", market.gameObject);
    }

    static EnemyBulletController Shot(string name, float speed, int power)
    {
        var shot = Body(name, 0.2f, "enemy_shot").AddComponent<EnemyBulletController>();
        shot.speed = speed;
        shot.power = power;
        return Engine.MarkPrefab(shot);
    }

    static T Ship<T>(string name, int life, int power, int coins, EnemyBulletController shot) where T : EnemyShip
    {
        var ship = Body(name, 0.5f, "enemy").AddComponent<T>();
        ship.speed = 4;
        ship.life = life;
        ship.power = power;
        ship.coinValue = coins;
        // Set is used because not every ship class declares these fields. Ships given a null shot
        // get null here.
        Set(ship, "bullet", shot);
        Set(ship, "bullet1", shot);
        return Engine.MarkPrefab(ship);
    }

    /// <summary>Guns at the nose: spaw in the middle, spaw1 to spaw4 above and below it.</summary>
    static void Guns(Component owner)
    {
        // Every gun sits at x -1.2. Their y values are spaw 0, spaw1 0.5, spaw2 -0.5, spaw3 1 and
        // spaw4 -1.
        float[] ys = { 0, 0.5f, -0.5f, 1f, -1f };
        for (int i = 0; i < ys.Length; i++)
        {
            string name = i == 0 ? "spaw" : "spaw" + i;
            Set(owner, name, At(Obj(name, owner.gameObject), -1.2f, ys[i]).transform);
        }
    }

    static EnemyFreeShip FreeShip(string name, int life, EnemyBulletController shot)
    {
        // Free ships start at x 12, to the right of the player's start.
        var ship = At(Body(name, 0.6f, "enemy"), 12, 0, -1).AddComponent<EnemyFreeShip>();
        ship.gameObject.AddComponent<Animator>();
        ship.speed = 3;
        ship.life = life;
        ship.power = 15;
        ship.coinValue = 3;
        ship.bullet = shot.gameObject;
        Guns(ship);
        return Engine.MarkPrefab(ship);
    }

    static GameObject Asteroid(string name, int life)
    {
        var rock = Body(name, 0.6f, "asteroid").AddComponent<AsteroidController>();
        rock.speed = 2;
        rock.life = life;
        rock.power = 20;
        return Engine.MarkPrefab(rock.gameObject);
    }

    static GameObject Skill(FieldInfo field)
    {
        string kind = field.Name.Substring("weapon".Length);
        // A field named "weaponFoo" gives kind "Foo" and tag "weapon_foo", except XWeapon, which
        // gets "weapon_x".
        string tag = kind == "XWeapon" ? "weapon_x" : "weapon_" + kind.ToLowerInvariant();
        GameObject go = Body(kind, 0.6f, tag);
        // The skill component is chosen by a substring of the kind; anything else gets a
        // FireBallSkill.
        if (kind.Contains("Multi"))
        {
            var multi = go.AddComponent<MultiAttack>();
            multi.speedStart = 8;
            multi.speedEnd = 12;
        }
        else if (kind.Contains("Sword")) go.AddComponent<SwordSkill>().speed = 10;
        else if (kind.Contains("Moon")) go.AddComponent<MoonCut>().speed = 10;
        else go.AddComponent<FireBallSkill>().speed = 10;
        return Engine.MarkPrefab(go);
    }

    static Player Player(GameObject ui)
    {
        var player = At(Body("Player", 0.6f, "Player"), -8, 0, -1).AddComponent<Player>();
        player.gameObject.AddComponent<Animator>();
        player.speed = 8;
        player.spaws = Enumerable.Range(0, 7)
            .Select(i => At(Obj("spaw" + i, player.gameObject), 1, (i + 1) / 2 * (i % 2 == 0 ? -0.4f : 0.4f)).transform).ToArray();
        player.powerUpEffect = Effect("PowerUpEffect", player.gameObject, false);
        // One bullet prefab, with level sprites shot0..shot2, is shared by all seven weapons.
        var bullet = Body("Shot", 0.2f, "weapon_shot").AddComponent<BulletController>();
        bullet.levelSprites = Sprites("shot", 3);
        Engine.MarkPrefab(bullet);
        player.weaponPrefabs = Enumerable.Range(0, 7).Select(i =>
        {
            var weapon = (PlayerWeapon)Obj("PlayerWeapon" + i).AddComponent(Type.GetType("PlayerWeapon" + i + ", Game"));
            weapon.shotPrefab = bullet;
            // Weapon power runs from 10 for weapon 0 up to 22 for weapon 6.
            weapon.power = 10 + 2 * i;
            return Engine.MarkPrefab(weapon);
        }).ToArray();
        // The weaponPrefabs array field is not of type GameObject, so only the single skill fields
        // match here.
        foreach (FieldInfo f in typeof(Player).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name.StartsWith("weapon")))
            f.SetValue(player, Skill(f));
        return player;
    }

    static Boss Boss(int level, EnemyBulletController shot)
    {
        // Level 0 gets Boss1. Every level from 17 up reuses Boss18.
        int number = Math.Min(level + 1, 18);
        GameObject go = At(Body("Boss" + number, 1.2f, "boss"), 14, 0, -1);
        go.AddComponent<Animator>();
        var boss = (Boss)go.AddComponent(Type.GetType("Boss" + number + ", Game"));
        boss.speed = 2;
        // For example, level 2 gives a boss life of 500.
        boss.life = 300 + 100 * level;
        boss.power = 30;
        boss.bullet = shot.gameObject;
        Guns(boss);
        // Both shot prefabs are built even when the boss class lacks the field and Set skips it.
        Set(boss, "rocket", Shot("Rocket", 8, 5));
        Set(boss, "bullet3", Shot("BossShot", 7, 4));
        return Engine.MarkPrefab(boss);
    }

    static EnemyWave Waves(EnemyBulletController shot)
    {
        var s1 = Ship<EnemyShip1>("EnemyShip1", 30, 10, 1, null);
        var s2 = Ship<EnemyShip2>("EnemyShip2", 40, 10, 2, shot);
        var s3 = Ship<EnemyShip3>("EnemyShip3", 50, 12, 2, shot);
        var s4 = Ship<EnemyShip4>("EnemyShip4", 60, 15, 3, shot);
        var gift = Ship<EnemyShipGift>("EnemyShipGift", 20, 10, 0, null);
        // There are six waves. The gift ship flies in waves 0, 2 and 4.
        EnemyShip[][] ships = {
            new EnemyShip[] { s1, s1, gift }, new EnemyShip[] { s2, s1, s2 }, new EnemyShip[] { s3, s3, gift },
            new EnemyShip[] { s4, s2, s3 }, new EnemyShip[] { s4, s4, gift }, new EnemyShip[] { s1, s2, s3, s4 },
        };
        var wave = Obj("EnemyWave").AddComponent<EnemyWave>();
        wave.waves = ships.Select((list, i) => new Wave {
            ships = list,
            waypoints = new[] { new Vector3(6, 3 - i % 3), new Vector3(2, 0), new Vector3(6, -3 + i % 3) },
            timeOut = 8,
        }).ToArray();
        return Engine.MarkPrefab(wave);
    }

    static void Level(int level)
    {
        Camera();
        Sounds();
        var ui = Obj("GameCanvas");
        var game = ui.AddComponent<GameManager>();
        game.weaponLevelTxt = Comp<Text>("WeaponLevel", ui);
        game.warningPanel = Obj("WarningPanel", ui, false);

        var score = Comp<ScoreManager>("ScoreManager");
        score.txtCoin = Comp<Text>("Coins", ui);
        score.txtEnemy = Comp<Text>("Kills", ui);
        score.noticeImg = Obj("UpgradeNotice", ui);
        GameObject panel = score.scorePanel = Obj("ScorePanel", ui);
        score.scoreTitleTxt = Comp<Text>("ScoreTitle", panel);
        score.scoreKillTxt = Comp<Text>("ScoreKills", panel);
        score.bonusTxt = Comp<Text>("ScoreBonus", panel);
        score.scoreCoinTxt = Comp<Text>("ScoreCoins", panel);
        score.scoreScoreTxt = Comp<Text>("ScoreTotal", panel);
        score.expTxt = Comp<Text>("ScoreExp", panel);
        score.starArea = Obj("Stars", panel);
        // The three stars start hidden, and Show counts the ones that are active.
        score.stars = Enumerable.Range(1, 3).Select(i => Obj("Star" + i, score.starArea, false)).ToArray();
        score.nextBtn = Obj("NextButton", panel);
        score.replayBtn = Obj("ReplayButton", panel);
        score.giftBoxPanel = GiftBox(ui).gameObject;
        var coin = Body("Coin", 0.3f, "coin").AddComponent<CoinController>();
        coin.speed = 2;
        score.coinObject = Engine.MarkPrefab(coin.gameObject);

        var power = Comp<PowerManager>("PowerManager");
        power.powerRestoreStep = 5;
        power.lifeLine = Comp<Image>("LifeBar", ui);
        power.powerLine = Comp<Image>("PowerBar", ui);
        power.bossLife = Comp<Image>("BossLifeBar", ui);
        power.bossLifeBg = Comp<Image>("BossLifeBg", ui);
        power.bossLifeIcon = Comp<Image>("BossIcon", ui);
        power.lifeTxt = Comp<Text>("Life", ui);
        power.powerTxt = Comp<Text>("Power", ui);
        power.versusIcon = Obj("Versus", ui);

        var effects = Comp<EffectManager>("EffectManager");
        effects.bomp0 = Engine.MarkPrefab(Effect("Explosion"));
        // Unlike the explosion, the coin effect is a single hidden object kept in the scene.
        effects.coinEffect = Effect("CoinEffect", null, false);

        var background = Comp<BackGround>("BackGround");
        background.maxBackground = 3;
        background.bg = Obj("bg", background.gameObject);
        background.bg.AddComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("bg1");
        // bg sits at x 0 and bg1 at x 19.2, side by side, both showing sprite bg1.
        background.bg1 = At(Obj("bg1", background.gameObject), 19.2f, 0);
        background.bg1.AddComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("bg1");

        Player(ui);

        var shot = Shot("EnemyShot", 6, 2);
        // Levels above 13 reuse SceneSetup13.
        var setup = (SceneSetup)Obj("SceneSetup").AddComponent(Type.GetType("SceneSetup" + Math.Min(level, 13) + ", Game"));
        game.sceneSetup = setup;
        setup.enemyWave = Waves(shot);
        setup.freeShip = FreeShip("EnemyFreeShip", 60, shot);
        // Only setup classes that declare these fields get the second and third free ships.
        Set(setup, "freeship2Prefab", FreeShip("EnemyFreeShip2", 80, shot).gameObject);
        Set(setup, "freeship3Prefab", FreeShip("EnemyFreeShip3", 100, shot).gameObject);
        var gift = Body("BoxGift", 0.5f, "gift").AddComponent<BoxGift>();
        gift.typeSprites = Sprites("gift", 3);
        setup.boxGift = Engine.MarkPrefab(gift);
        setup.asteroidPrefabs = new[] { Asteroid("Asteroid0", 30), Asteroid("Asteroid1", 50) };
        setup.boss = Boss(level, shot);
    }
}
