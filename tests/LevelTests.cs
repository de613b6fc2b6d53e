/*
 * Plays the stage screen, the levels and the Market through their scenes and checks the results in
 * labels, live components, saved PlayerPrefs and the engine's event log. The tests drive the game
 * with Level, Run, Step, Click and Input or Host commands from GameTest, then read the outcome
 * back through Count, Saw, Find, All and Label. Several tests save PlayerPrefs keys before Level
 * or LoadScene so that the scene starts with them. Timings are cumulative: each Run adds to the
 * time since the level opened, so the checks pin down windows in which an event must have
 * happened.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The stage screen's, the levels' and the Market's jobs, played through their scenes.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Shot prefab of the player's first weapon; tests drop copies of it onto an enemy to land one
    /// player hit at a known spot.
    /// </summary>
    static BulletController PlayerShot() => Player.instance.weaponPrefabs[0].shotPrefab;

    [Fact]
    public void ChoosingAStageOpensItOnlyWhenUnlocked()
    {
        // A saved scene_index of 3 lets stage 3 open but keeps stage 4 shut, and each click is
        // judged only after a Step, since scene loads wait for the end of the frame.
        PlayerPrefs.SetInt("scene_index", 3);
        Engine.LoadScene("Stage");
        Click("Stage", "ClickStage", "4");
        Engine.Step();
        Assert.Equal("Stage", Engine.SceneName);
        Click("Stage", "ClickStage", "3");
        Engine.Step();
        Assert.Equal("Scene3", Engine.SceneName);
        Assert.Equal(3, Config.currentScene);
    }

    [Fact]
    public void LevelScheduleWarnsThenBringsTheBossWavesFreeShipsAsteroidsAndGifts()
    {
        Level(0);
        // Level 0 opens with five gift boxes showing the gift2 sprite.
        Assert.Equal(5, All<BoxGift>().Count(g => g.GetComponent<SpriteRenderer>().sprite.name == "gift2"));
        // Adding up the runs, the warning is up by 1.05 s, there is no boss at 5.95 s and a Boss1
        // at 6.05 s, enemy ships by 11.15 s and an asteroid by 14.15 s.
        Run(1.05f);
        Assert.NotNull(Obj("WarningPanel"));
        Assert.True(Saw("sound warningAlarm"));
        Run(4.9f);
        Assert.Null(Find<Boss>());
        Run(0.1f);
        Assert.NotNull(Find<Boss1>());
        // Alongside the boss's arrival, at least one gift box lies beyond x 14.5.
        Assert.Contains(All<BoxGift>(), g => g.transform.position.x > 14.5f);
        Run(5.1f);
        Assert.NotNull(Find<EnemyShip1>());
        Assert.NotNull(Find<EnemyFreeShip>());
        Run(3);
        Assert.NotNull(Find<AsteroidController>());
    }

    [Fact]
    public void ShipFliesTowardAHeldTouchOrTheHeldMouseButNotIntoTheLowerRight()
    {
        Level(0);
        // Assert.Equal on Vector3 goes through the stub's Equals, so the ship must sit within 1e-5
        // of the expected point after two seconds of touch.
        Input.SetTouch(new Vector2(640, 540));
        Run(2);
        Assert.Equal(new Vector3(0.7f, 2.5f, -1), Player.instance.transform.position);
        // A touch at (1200, 50), low on the right, leaves the ship where the first touch took it.
        Input.SetTouch(new Vector2(1200, 50));
        Run(1);
        Assert.Equal(new Vector3(0.7f, 2.5f, -1), Player.instance.transform.position);

        // Restarts the engine on an editor platform, where the held mouse at (320, 180) steers the
        // ship, checked to two decimals at (-3.74, -2.5).
        Host.Start(RuntimePlatform.OSXEditor);
        Level(0);
        Host.Execute("mouse 320 180 down");
        Run(2);
        Assert.Equal(-3.74f, Player.instance.transform.position.x, 2);
        Assert.Equal(-2.5f, Player.instance.transform.position.y, 2);
    }

    [Fact]
    public void EquippedWeaponFiresItsVolleyAndWeaponGiftsRaiseLevelRateAndLabel()
    {
        SceneSetup setup = Level(0);
        Run(2);
        // Two seconds at the start of level 0 give four shot1 sounds.
        Assert.Equal(4, Count("sound shot1"));
        for (int i = 0; i < 2; i++)
        {
            // Each type 2 gift box placed on the player is taken on the next Step; the gift test
            // shows one such box giving weapon level 1, so two reach the label 2.
            AtPlayer(setup.boxGift).setType(2);
            Engine.Step();
        }
        Assert.Equal("2", Label("WeaponLevel"));
        // Counting from before keeps the 4 earlier sounds out, so the next two seconds must give
        // 10 shot1 sounds at the higher level.
        int before = Count("sound shot1");
        Run(2);
        Assert.Equal(10, Count("sound shot1") - before);

        // A current_weapon of 1 saved before the level opens is heard as shot2 within 0.6 s.
        PlayerPrefs.SetInt("current_weapon", 1);
        Level(0);
        Run(0.6f);
        Assert.True(Saw("sound shot2"));

        // Fire started before the player's Start keeps the one weapon it made.
        Engine.LoadScene("Scene0");
        Player.instance.startAutoFire();
        Run(1);
        Assert.Single(All<PlayerWeapon>());
    }

    [Fact]
    public void SkillsOfTheEquippedHeroFireForTheirPowerCost()
    {
        Level(0);
        Click("Player", "ClickFireSkill", "0");
        Click("Player", "ClickFireSkill", "1");
        Click("Player", "ClickFireSkill", "2");
        // After the first three skills, 40 power is left.
        Assert.Equal(40, PowerManager.instance.getCurrentPower());
        // The clicks leave one fireball tagged weapon_bigfire, one sword tagged weapon_redsword
        // and six MultiAttack objects.
        Assert.Equal(new[] { "weapon_bigfire", "weapon_redsword" }, All<FireBallSkill>().Concat<Component>(All<SwordSkill>()).Select(s => s.tag));
        Assert.Equal(6, All<MultiAttack>().Length);
        // With 40 power left, a fourth click spends nothing and adds no second fireball.
        Click("Player", "ClickFireSkill", "3");
        Assert.Equal(40, PowerManager.instance.getCurrentPower());
        Assert.Single(All<FireBallSkill>());

        // Hero 1, saved as current_character before the level opens, fires a MoonCut tagged
        // weapon_mooncut as its first skill.
        PlayerPrefs.SetInt("current_character", 1);
        Level(0);
        Click("Player", "ClickFireSkill", "0");
        Assert.Equal("weapon_mooncut", Find<MoonCut>().tag);
    }

    [Fact]
    public void WaveShipsFollowWaypointsShootLeaveAndAClearedWaveStartsTheNext()
    {
        Level(0);
        // At 12.7 s the first wave has three ships, one of which is an EnemyShipGift.
        Run(12.7f);
        EnemyShip[] ships = All<EnemyShip>();
        Assert.Equal(3, ships.Length);
        Assert.True(ships[0].transform.position.x < 6);
        EnemyShipGift gift = ships.OfType<EnemyShipGift>().Single();
        Vector3 giftAt = gift.transform.position;
        // The gift ship leaves a gift box within 0.1 of the point where it was destroyed.
        gift.destroyMe();
        Engine.Step();
        Assert.Contains(All<BoxGift>(), b => (b.transform.position - giftAt).magnitude < 0.1f);
        // Once the other ships are sent off, the wave is cleared; the loop is capped at 500
        // frames, so if the next wave never comes the test fails on a null shooter instead of
        // hanging.
        foreach (EnemyShip ship in ships.Where(s => s != gift)) ship.setEndStep();
        for (int i = 0; i < 500 && Find<EnemyShip2>() == null; i++) Engine.Step();
        EnemyShip2 shooter = Find<EnemyShip2>();
        Run(2.05f);
        // Two seconds later, some enemy bullet lies within 0.5 of the EnemyShip2.
        Assert.Contains(All<EnemyBulletController>(), b => (b.transform.position - shooter.transform.position).magnitude < 0.5f);
    }

    [Fact]
    public void FreeShipsAndAsteroidsMoveShootAreKnockedBackAndDropCoinsWhenKilled()
    {
        SceneSetup setup = Level(0);
        // Auto fire is stopped so that only the test's own shots hit the enemies.
        Player.instance.stopAutoFire();
        setup.startFreeShip();
        Run(2.1f);
        EnemyFreeShip ship = Find<EnemyFreeShip>();
        // After 2.1 s the free ship has moved away from (12, 0, -1) and fired enemyFire1.
        Assert.NotEqual(new Vector3(12, 0, -1), ship.transform.position);
        Assert.True(Saw("sound enemyFire1"));
        Vector3 at = ship.transform.position;
        Object.Instantiate(PlayerShot(), at, Quaternion.identity);
        Engine.Step();
        // One player shot leaves the ship at life 50, plays its hurt animation and knocks it more
        // than 0.4 to the right.
        Assert.Equal(50, ship.life);
        Assert.True(Saw("animator EnemyFreeShip(Clone) hurt"));
        Assert.True(ship.transform.position.x > at.x + 0.4f);

        // With life lowered to 5, the next shot kills the ship: an explosion plays, exactly three
        // coins are added and the Kills label shows 1.
        ship.life = 5;
        int coins = All<CoinController>().Length;
        Object.Instantiate(PlayerShot(), ship.transform.position, Quaternion.identity);
        Engine.Step();
        Assert.True(Saw("effect Explosion"));
        Assert.Equal(coins + 3, All<CoinController>().Length);
        Assert.Equal("1", Label("Kills"));

        AsteroidController rock = Object.Instantiate(setup.asteroidPrefabs[0]).GetComponent<AsteroidController>();
        Run(1);
        // The first second is left out, so the check covers steady motion: 2 units to the left in
        // the next second.
        float x = rock.transform.position.x;
        Run(1);
        Assert.Equal(x - 2, rock.transform.position.x, 2);
    }

    [Fact]
    public void EveryBossMovesFiresShrinksItsBarWhenHitAndWinsTheMissionWhenKilled()
    {
        // Covers all 18 levels; level n must bring the class Boss(n + 1), e.g. level 0 brings
        // Boss1.
        for (int level = 0; level < 18; level++)
        {
            SceneSetup setup = Level(level);
            Player.instance.stopAutoFire();
            // The life is set on setup.boss before the boss appears, so the boss that comes starts
            // at 20; the 500-frame cap stops the loop from hanging if no boss comes.
            setup.boss.life = 20;
            for (int i = 0; i < 500 && Find<Boss>() == null; i++) Engine.Step();
            Boss boss = Find<Boss>();
            Assert.Equal("Boss" + (level + 1), boss.GetType().Name);
            Run(2.5f);
            // After 2.5 s the boss must have left (14, 0, -1) and fired at least one bullet.
            Assert.NotEqual(new Vector3(14, 0, -1), boss.transform.position);
            Assert.NotEmpty(All<EnemyBulletController>());
            Object.Instantiate(PlayerShot(), boss.transform.position, Quaternion.identity);
            Engine.Step();
            // One shot scales the bar to 0.5, so a player shot takes half of the 20 life; the
            // second shot brings it to 0 and clears the mission.
            Assert.Equal(0.5f, PowerManager.instance.bossLife.transform.localScale.x);
            Object.Instantiate(PlayerShot(), boss.transform.position, Quaternion.identity);
            Engine.Step();
            Assert.True(Config.isEndGame());
            Assert.Equal("Mission cleared", Label("ScoreTitle"));
        }
    }

    [Fact]
    public void HitsCostLifeAndAHitLargerThanTheLifeLeftLosesTheMission()
    {
        SceneSetup setup = Level(0);
        GameObject shot = setup.boss.bullet;
        // A boss bullet at the player takes life from 100 to 98.
        AtPlayer(shot);
        Engine.Step();
        Assert.Equal("98 / 100", Label("Life"));
        GameObject rock = Object.Instantiate(setup.asteroidPrefabs[0]);
        Engine.Step();
        // The rock is moved onto the player only after its first Step; the next Step takes 20
        // more, leaving 78.
        rock.transform.position = Player.instance.transform.position;
        Engine.Step();
        Assert.Equal("78 / 100", Label("Life"));
        // A bullet with power 79, more than the 78 left, loses the mission: Replay is offered and
        // Next is not.
        AtPlayer(shot).GetComponent<EnemyBulletController>().power = 79;
        Engine.Step();
        Assert.True(Config.isEndGame());
        Assert.Equal("Mission failed", Label("ScoreTitle"));
        Assert.NotNull(Obj("ReplayButton"));
        Assert.Null(Obj("NextButton"));

        // Ramming the boss hurts the player, removes the boss and wins the mission.
        setup = Level(0);
        AtPlayer(setup.boss);
        Run(0.1f);
        // Ramming the boss costs exactly the boss's power, e.g. a power of 30 would show 70 / 100.
        Assert.Equal(100 - setup.boss.power + " / 100", Label("Life"));
        Assert.Null(Find<Boss>());
        Assert.Equal("Mission cleared", Label("ScoreTitle"));
    }

    [Fact]
    public void DroppedCoinsDriftArePulledByTheMagnetAndCountWhenCollected()
    {
        Level(0);
        ScoreManager.instance.showCoins(new Vector3(5, 3, 0), 1);
        Run(1);
        // With no magnet, a dropped coin is still at y 3 one second later.
        Assert.Equal(3f, Find<CoinController>().transform.position.y);
        // With the magnet on, all four coins, the earlier one and the three new ones, are
        // collected within two seconds: four CoinEffect events, a Coins label of 4 and no coins
        // left.
        Player.instance.startMagnet(10);
        ScoreManager.instance.showCoins(new Vector3(5, 3, 0), 3);
        Run(2);
        Assert.Equal(4, Count("effect CoinEffect"));
        Assert.Equal("4", Label("Coins"));
        Assert.Empty(All<CoinController>());
    }

    [Fact]
    public void GiftBoxesRefillLifeRefillPowerOrUpgradeTheWeapon()
    {
        SceneSetup setup = Level(0);
        // Starting from 70 life and 100 power below the maximum, gift types 0, 1 and 2 bring life
        // to 100 / 100, power to 200 / 200 and the weapon to level 1, each with a gotgift sound.
        PowerManager.instance.decreaseLife(30);
        PowerManager.instance.decreasePower(100);
        for (int type = 0; type < 3; type++)
        {
            AtPlayer(setup.boxGift).setType(type);
            Engine.Step();
        }
        Assert.Equal("100 / 100", Label("Life"));
        Assert.Equal("200 / 200", Label("Power"));
        Assert.Equal(1, Player.instance.getWeaponLevel());
        Assert.Equal(3, Count("sound gotgift"));
        Assert.True(Saw("effect PowerUpEffect"));
    }

    [Fact]
    public void PowerRefillsEachSecondWhilePlayingUpToTheHerosMaximum()
    {
        // A saved power_level_0 of 2 raises the maximum to 240, against the 200 seen in the gift
        // test.
        PlayerPrefs.SetInt("power_level_0", 2);
        Level(0);
        // Losing 3 power refills to 240 within a second, because the refill stops at the maximum.
        PowerManager.instance.decreasePower(3);
        Run(1);
        Assert.Equal("240 / 240", Label("Power"));
        // From 240 minus 100, that is 140, one second gives 145, so the refill is 5 per second;
        // once setEndGame is called it stays at 145.
        PowerManager.instance.decreasePower(100);
        Run(1);
        Assert.Equal(145, PowerManager.instance.getCurrentPower());
        Config.setEndGame();
        Run(2);
        Assert.Equal(145, PowerManager.instance.getCurrentPower());
    }

    [Fact]
    public void EndOfMissionTalliesSavesReportsStoresProgressThenOffersTheGiftAndGoesOn()
    {
        PlayerPrefs.SetInt("NoOfPlay", 2);
        Level(2);
        Run(0.1f);
        // Ten kills and 25 coins in level 2, then a win.
        ScoreManager.instance.increaseEnemy(10);
        ScoreManager.instance.increaseCoin(25);
        GameManager.instance.endGame(true);
        // The title shows at once, but the labels fill in over time: Kills is blank at first and
        // reads 10 by 0.5 s, while Exp is still blank then.
        Assert.Equal("Mission cleared", Label("ScoreTitle"));
        Assert.Equal("", Label("ScoreKills"));
        Run(0.5f);
        Assert.Equal("10", Label("ScoreKills"));
        Assert.Equal("", Label("ScoreExp"));
        Run(1.2f);
        // By 1.7 s the tally reads kills 10, bonus 110, coins 25, total 135 (25 + 110) and
        // experience 85. In the fresh engine the saved total coin becomes 135 and the experience
        // 85.
        Assert.Equal(new[] { "10", "110", "25", "135", "85" },
            new[] { "ScoreKills", "ScoreBonus", "ScoreCoins", "ScoreTotal", "ScoreExp" }.Select(l => Label(l).Trim()));
        Assert.Equal(135, Config.getTotalCoin());
        Assert.Equal(85, Config.getExp());
        // Clearing level 2 saves 3 as the completed scene index and saves achievement 2 as 1.
        Assert.Equal(3, Config.getSceneCompletedIndex());
        Assert.Equal(1, PlayerPrefs.GetInt("archivement_ACHIEVEMENT_ID_2"));
        Social.ShowLeaderboardUI();
        // After ShowLeaderboardUI, the log holds the score 85 under LEADERBOARD_ID, the same
        // number as the experience label.
        Assert.True(Saw("leaderboard LEADERBOARD_ID: 85"));
        // The gift box panel and Star1 appear only in the next 0.6 s, and Next returns to the
        // Stage screen.
        Assert.Null(Obj("GiftBoxPanel"));
        Run(0.6f);
        Assert.NotNull(Obj("Star1"));
        Assert.NotNull(Obj("GiftBoxPanel"));
        Click("NextButton", "ClickNext");
        Engine.Step();
        Assert.Equal("Stage", Engine.SceneName);

        Level(2);
        // After a loss, Replay reopens Scene2 within two frames, without the score panel.
        GameManager.instance.endGame(false);
        Click("ReplayButton", "ClickReplay");
        Engine.Step();
        Engine.Step();
        Assert.Equal("Scene2", Engine.SceneName);
        Assert.Null(Obj("ScorePanel"));
    }

    [Fact]
    public void AnAdSlotAtEveryThirdPlayTriesAdmobOrTheVideoFirstByTheCount()
    {
        Config.setRatedGift();
        // Play counts 3 and 6 are both multiples of three. Between the two slots, AdMob serves one
        // ad and video serves one, and the ads number ends at 2.
        foreach (int plays in new[] { 3, 6 })
        {
            PlayerPrefs.SetInt("NoOfPlay", plays);
            Level(0);
            GameManager.instance.endGame(false);
            Run(1.8f);
        }
        Assert.Equal(1, Count("ad admob YOUR_ADMOB_ANDROID_AD_UNIT_ID"));
        Assert.Equal(1, Count("ad video video for YOUR_UNITY_ADS_ANDROID_GAME_ID"));
        Assert.Equal(2, AdsManager.getAdsNumber());
    }

    [Fact]
    public void BackgroundScrollsAndChangesOnRequest()
    {
        Level(0);
        BackGround background = BackGround.instance;
        Engine.Step();
        // After the first frame the main background sits at x -0.3.
        Assert.Equal(-0.3f, background.bg.transform.position.x, 3);
        Run(3);
        // After 3 s the two background pieces are 19.2 apart in x.
        Assert.Equal(19.2f, System.Math.Abs(background.bg1.transform.position.x - background.bg.transform.position.x), 3);
        // changeBackground sets bg to the bg2 sprite, and setBackground with 5 gives bg1 the
        // sprite named bg/2.
        Click("BackGround", "changeBackground");
        Assert.Equal("bg2", background.bg.GetComponent<SpriteRenderer>().sprite.name);
        Click("BackGround", "setBackground", "5");
        Assert.Equal("bg/2", background.bg1.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void ExplosionsAndTheCoinEffectPlayWhereTheyHappen()
    {
        Level(0);
        // Six explosions are asked for, but only five stay live. The sixth is logged at x 5 with z
        // moved to -1, while the coin effect keeps the z of 0 it was given.
        for (int i = 0; i < 6; i++) EffectManager.instance.showBomp0(new Vector3(i, 2, 0));
        EffectManager.instance.showCoinEffect(new Vector3(1, 1, 0));
        Assert.True(Saw("effect Explosion(Clone) at (5.00, 2.00, -1.00)"));
        Assert.True(Saw("effect CoinEffect at (1.00, 1.00, 0.00)"));
        Assert.Equal(5, Engine.LiveObjects().Count(g => g.name == "Explosion(Clone)"));
    }

    [Fact]
    public void MarketBuysWhenTheCoinsCoverThePriceEquipsAndTheNextLevelFiresTheWeapon()
    {
        // Weapon 2 is marked owned and 5000 coins are saved; the Market then shows weapon 0 as
        // Ready, weapon 2 as Equip and weapons 1 and 3 blank, with weapon 1 priced at 2000.
        Config.setTotalCoin(5000);
        WeaponRefManager.setWeaponStatus(2, 1);
        Click("Canvas", "ClickMarket");
        Run(0.1f);
        Assert.Equal(new[] { "Ready", "", "Equip", "" }, new[] { "Equip0", "Equip1", "Equip2", "Equip3" }.Select(Label));
        Assert.Equal("2000", Label("Price1"));
        // Weapon 3 costs 6000, more than 5000, so the click buys nothing.
        Click("WeaponBox3", "ClickWeapon", "3");
        Assert.Equal(5000, Config.getTotalCoin());
        Assert.Equal("6000", Label("Price3"));
        // Weapon 1 at 2000 leaves 5000 - 2000 = 3000 coins and marks it owned.
        Click("WeaponBox1", "ClickWeapon", "1");
        Assert.Equal(3000, Config.getTotalCoin());
        Assert.Equal("Equip", Label("Equip1"));
        // A second click on an owned weapon equips it: weapon 1 shows Ready and its button is
        // disabled, weapon 0 drops back to Equip and weapon_status_0 is saved as 1.
        Click("WeaponBox1", "ClickWeapon", "1");
        Assert.Equal("Ready", Label("Equip1"));
        Assert.Equal("Equip", Label("Equip0"));
        Assert.Equal(1, PlayerPrefs.GetInt("weapon_status_0"));
        Assert.False(Obj("WeaponBox1").GetComponent<WeaponBox>().mainBtn.interactable);

        // After Arabic is chosen, the reopened Market shows the labels in Arabic and the price in
        // Arabic digits, and Back goes to Title.
        Lang.instance.ClickChooseLanguage("ar");
        Engine.LoadScene("Market");
        Engine.Step();
        Assert.Equal("جاهز", Label("Equip1"));
        Assert.Equal("٦٠٠٠", Label("Price3"));
        Click("BackButton", "ClickBack");
        Engine.Step();
        Assert.Equal("Title", Engine.SceneName);

        // The weapon bought and equipped in the Market fires in the next level, heard as shot2.
        Level(0);
        Run(0.6f);
        Assert.True(Saw("sound shot2"));
    }
}
