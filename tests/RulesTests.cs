/*
 * Tests the stored settings, hero and weapon tables, end-of-level tally, power and life limits,
 * weapon levels, skill costs, gifts and free ships, the ad schedule, achievements, sound flags and
 * language texts. Each test drives the game's static managers and singletons directly and checks
 * saved values, labels and scene objects. The shared helpers Tally and Volley each load or act on
 * a level and then read back a single result.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: stored data, tables, the tally, power and life, costs and schedules.</summary>
public class RulesTests : GameTest
{
    [Fact]
    public void ConfigStoredRules()
    {
        // The bomb stock here is 2, so removing 3 is refused and leaves the stock alone, while
        // removing exactly 2 succeeds and leaves 0.
        Assert.False(Config.removeItemNumByKey("bomb", 3));
        Assert.Equal(2, Config.getItemNumByKey("bomb"));
        Assert.True(Config.removeItemNumByKey("bomb", 2));
        Assert.Equal(0, Config.getItemNumByKey("bomb"));

        // The completed-scene index only moves forward: 3 is accepted, the lower 2 is refused and
        // 3 stays.
        Assert.True(Config.updateSceneCompletedIndex(3));
        Assert.False(Config.updateSceneCompletedIndex(2));
        Assert.Equal(3, Config.getSceneCompletedIndex());

        Config.setRateGiftAvailable(true);
        Assert.True(Config.getIsRateForGift());
        Config.setRatedGift();
        Assert.False(Config.getIsRateForGift());

        // isShowingAds starts true, and after setShowingAds(true) a second setupShowingAds leaves
        // it false.
        Config.setupShowingAds();
        Assert.True(Config.isShowingAds);
        Config.setShowingAds(true);
        Config.setupShowingAds();
        Assert.False(Config.isShowingAds);

        // Reward ads start on the third play and not on the first two.
        Config.increaseNoOfPlay();
        Config.increaseNoOfPlay();
        Assert.False(PeltaLorAdsService.instance.isStartedAdsReward);
        Config.increaseNoOfPlay();
        Assert.True(PeltaLorAdsService.instance.isStartedAdsReward);
    }

    [Fact]
    public void WeaponRefManagerTablesAndUpgradeRules()
    {
        // At start only character 0 has status 1, and the others are 0.
        Assert.Equal(1, WeaponRefManager.getCharacterStatus(0));
        Assert.Equal(0, WeaponRefManager.getCharacterStatus(1));
        WeaponRefManager.setCurrentCharacterEquipped(1);
        WeaponRefManager.setPowerLevel(1, 2);
        // Hero 1 at power level 2 gives 250 power, and hero 2 at health level 3 gives 175 health.
        Assert.Equal(250, WeaponRefManager.getCurrentPowerValue());
        WeaponRefManager.setCurrentCharacterEquipped(2);
        WeaponRefManager.setHealthLevel(2, 3);
        Assert.Equal(175, WeaponRefManager.getCurrentHealthValue());
        Assert.Equal(WeaponRefManager.getBasePowers(4), WeaponRefManager.getBasePowers(7));

        // Coin thresholds: 999 coins allow no upgrade, 1000 allow a hero upgrade but not a weapon
        // one, and 2000 allow a weapon upgrade until weapon 1's status is set to 1.
        Config.setTotalCoin(999);
        Assert.False(WeaponRefManager.canUpgrade());
        Config.setTotalCoin(1000);
        Assert.True(WeaponRefManager.canUpgradeHero());
        Assert.False(WeaponRefManager.canUpgradeWeapon());
        Config.setTotalCoin(2000);
        Assert.True(WeaponRefManager.canUpgradeWeapon());
        WeaponRefManager.setWeaponStatus(1, 1);
        Assert.False(WeaponRefManager.canUpgradeWeapon());

        WeaponRefManager.setCharacterStatus(3, 1);
        // After reset, character 0 has status 2 and character 1 has status 0, character 3 keeps
        // the 1 set just before, and weapon 0 is equipped.
        WeaponRefManager.reset();
        Assert.Equal(2, WeaponRefManager.getCharacterStatus(0));
        Assert.Equal(0, WeaponRefManager.getCharacterStatus(1));
        Assert.Equal(1, WeaponRefManager.getCharacterStatus(3));
        Assert.Equal(0, WeaponRefManager.getCurrentWeaponEquipped());
    }

    /// <summary>
    /// The level ends twice with opposite results, and the tests below show that the first result
    /// is the one tallied. Run(4) lets the score screen finish before the stars Star1 to Star3 are
    /// counted and the bonus and experience labels are read.
    /// </summary>
    static (int stars, string bonus, string exp) Tally(int scene, int kills, int coins, bool win)
    {
        Level(scene);
        ScoreManager.instance.increaseEnemy(kills);
        ScoreManager.instance.increaseCoin(coins);
        GameManager.instance.endGame(win);
        GameManager.instance.endGame(!win);
        Run(4);
        return (Enumerable.Range(1, 3).Count(i => Obj("Star" + i) != null), Label("ScoreBonus"), Label("ScoreExp").Trim());
    }

    [Fact]
    public void ScoreStarsBonusAndExperience()
    {
        // Scene 2 with 10 kills and 61 coins wins 3 stars, a bonus of 170 and 121 experience.
        Assert.Equal((3, "170", "121"), Tally(2, 10, 61, true));
        // On scene 3, 60 coins give 2 stars and 30 give 1, while scene 12 needs 151 coins for 3.
        Assert.Equal(2, Tally(3, 0, 60, true).stars);
        Assert.Equal(1, Tally(3, 0, 30, true).stars);
        Assert.Equal(3, Tally(12, 0, 151, true).stars);
        // A loss gives no stars but still pays a bonus of 30 and 26 experience, under the title
        // "Mission failed".
        Assert.Equal((0, "30", "26"), Tally(3, 10, 6, false));
        Assert.Equal("Mission failed", Label("ScoreTitle"));
    }

    [Fact]
    public void PowerAndLifeRules()
    {
        Level(0);
        PowerManager power = PowerManager.instance;
        // Spending more power than is held is refused and leaves the full 200.
        Assert.False(power.decreasePower(201));
        Assert.Equal(200, power.getCurrentPower());
        // Losing exactly the full 100 life returns true and does not end the game. Any further
        // loss returns false, keeps the label at zero and ends the game.
        Assert.True(power.decreaseLife(100));
        Assert.Equal("0 / 100", Label("Life"));
        Assert.False(Config.isEndGame());
        Assert.False(power.decreaseLife(1));
        Assert.Equal("0 / 100", Label("Life"));
        Assert.True(Config.isEndGame());

        // A positive boss life shows the bar and the Versus object, and zero hides both.
        power.setBossLife(0.5f);
        Assert.True(power.bossLife.enabled);
        Assert.NotNull(Obj("Versus"));
        power.setBossLife(0);
        Assert.False(power.bossLife.enabled);
        Assert.Null(Obj("Versus"));
    }

    /// <summary>
    /// Returns how many bullets one fireShot adds to the scene.
    /// </summary>
    static int Volley(PlayerWeapon weapon)
    {
        int before = All<BulletController>().Length;
        weapon.fireShot();
        return All<BulletController>().Length - before;
    }

    [Fact]
    public void PlayerWeaponLevelTables()
    {
        Level(0);
        // Auto fire is stopped so that only the explicit shots add bullets.
        Player.instance.stopAutoFire();
        Run(0.1f);
        PlayerWeapon weapon = Find<PlayerWeapon0>();
        int[] volleys = new int[12];
        // The loop's increment upgrades the weapon after each volley, so entry n is the bullet
        // count at level n.
        for (int level = 0; level < 12; level++, weapon.upgradeWeapon()) volleys[level] = Volley(weapon);
        Assert.Equal(new[] { 1, 1, 2, 2, 3, 3, 5, 5, 7, 7, 7, 7 }, volleys);

        // Weapon 1 is chosen through its saved key before the level is reloaded.
        PlayerPrefs.SetInt("current_weapon", 1);
        Level(0);
        Player.instance.stopAutoFire();
        Run(0.1f);
        weapon = Find<PlayerWeapon1>();
        // Entry 0 is never measured and stays 0, and the power rises and falls across the levels.
        int[] powers = new int[10];
        for (int level = 1; level < 10; level++)
        {
            weapon.upgradeWeapon();
            powers[level] = weapon.getWeaponPower();
        }
        Assert.Equal(new[] { 0, 14, 14, 16, 16, 16, 14, 12, 14, 14 }, powers);
    }

    [Fact]
    public void SkillCostsPerHero()
    {
        int[][] costs = { new[] { 50, 50, 60, 60 }, new[] { 50, 50, 55, 60 }, new[] { 50, 50, 60, 60 }, new[] { 50, 50, 60, 65 }, new[] { 50, 50, 60, 60 } };
        for (int hero = 0; hero < 5; hero++)
        {
            PlayerPrefs.SetInt("current_character", hero);
            Level(0);
            foreach (int skill in new[] { 0, 1, 2, 3 })
            {
                // Power is refilled to the hero's full value before each skill, so the drop equals
                // that skill's cost.
                PowerManager.instance.refillPower();
                Player.instance.ClickFireSkill(skill);
                Assert.Equal(costs[hero][skill], WeaponRefManager.getCurrentPowerValue() - PowerManager.instance.getCurrentPower());
            }
            // Hero 2's skill gives three explosion sounds within 1.7 seconds.
            if (hero == 2)
            {
                Run(1.7f);
                Assert.Equal(3, Count("sound exploise"));
            }
        }

    }

    [Fact]
    public void LevelGiftTypesAndFreeShipLevels()
    {
        SceneSetup setup = Level(0);
        for (int i = 0; i < 4; i++) setup.initGift(Vector3.zero);
        // The first five gift boxes found are skipped, and the four new ones cycle through the
        // types 0, 1, 2 and back to 0.
        Assert.Equal(new[] { "gift0", "gift1", "gift2", "gift0" },
            All<BoxGift>().Skip(5).Select(g => g.GetComponent<SpriteRenderer>().sprite.name));

        setup.startOtherSmallEnemies();
        // After three waves a free ship has 80 life, and after two more waves the next call adds
        // three ships with 100 life each.
        for (int wave = 0; wave < 3; wave++) setup.nextWave();
        setup.startFreeShip();
        Assert.Equal(new[] { 80 }, All<EnemyFreeShip>().Select(s => s.life));
        setup.nextWave();
        setup.nextWave();
        setup.startFreeShip();
        Assert.Equal(new[] { 80, 100, 100, 100 }, All<EnemyFreeShip>().Select(s => s.life));
    }

    [Fact]
    public void AdsScheduleEveryThirdPlayAndOnlyWhileAdsAreShown()
    {
        Engine.Step();
        int[] slots = new int[8];
        for (int play = 1; play < 8; play++)
        {
            PlayerPrefs.SetInt("NoOfPlay", play);
            AdsManager.showAds();
            slots[play] = AdsManager.getAdsNumber();
        }
        // The ad slot advances once every three plays, at plays 1, 4 and 7. Two of those ads are
        // interstitials and one is a video.
        Assert.Equal(new[] { 0, 1, 1, 1, 2, 2, 2, 3 }, slots);
        Assert.Equal(2, Count("ad admob"));
        Assert.Equal(1, Count("ad video"));
        // When the interstitial is not loaded, a video is shown in its place.
        AdmobAds.instance.interstitial = new InterstitialAd("not loaded");
        PlayerPrefs.SetInt("num_of_ads_show", 4);
        AdsManager.showAds();
        Assert.Equal(2, Count("ad video"));
        // With ads switched off, play 10 still sets the ad number to 5.
        Config.setShowingAds(false);
        PlayerPrefs.SetInt("NoOfPlay", 10);
        AdsManager.showAds();
        Assert.Equal(5, AdsManager.getAdsNumber());
    }

    [Fact]
    public void AchievementsOnlyForListedLevelsAndOnlyWhenSignedIn()
    {
        // Of levels 2 and 26, only 26 records an achievement, saved under the ID 9 key.
        MyGamePlayService.reportArchivement(2);
        MyGamePlayService.reportArchivement(26);
        Assert.Equal(new[] { "archivement_ACHIEVEMENT_ID_9" }, PlayerPrefs.All.Select(p => p.Key).Where(k => k.StartsWith("archivement")));

        // On the editor platform nobody signs in, so level 1's achievement is not saved.
        Host.Start(RuntimePlatform.OSXEditor);
        Engine.Step();
        MyGamePlayService.reportArchivement(1);
        Assert.Equal(0, PlayerPrefs.GetInt("archivement_ACHIEVEMENT_ID_1"));
    }

    [Fact]
    public void SoundManagerFlags()
    {
        SoundManager sounds = SoundManager.instance;
        // A saved "yes" reads as sound off, while music is on by default, and the warning stays
        // silent while sound is off.
        PlayerPrefs.SetString("sound_on", "yes");
        sounds.initSound();
        Assert.False(sounds.isSound);
        Assert.True(sounds.isMusic);
        sounds.playWarning();
        Assert.False(Saw("sound warningAlarm"));
        sounds.toggleSound(true);
        sounds.playWarning();
        sounds.toggleSound(false);
        sounds.stopWarning();
        Assert.False(sounds.warningAlarm.isPlaying);

        // Turning music off and back on resumes background1, not the track started by
        // playBgMusic(0).
        sounds.playBgMusic(0);
        sounds.toggleMusic(false);
        sounds.toggleMusic(true);
        Assert.False(sounds.background.isPlaying);
        Assert.True(sounds.background1.isPlaying);

        // In the Stage scene, getInstance creates a SoundManager clone, which then plays the coin
        // sound.
        Engine.LoadScene("Stage");
        SoundManager.getInstance().playCoin();
        Assert.True(Saw("sound coin"));
        Assert.NotNull(Obj("SoundManager(Clone)"));
    }

    [Fact]
    public void LangTextsAndDigits()
    {
        // An unknown key comes back unchanged, and fixNumber turns Western digits into
        // Arabic-Indic ones.
        Assert.Equal("no_such_key", Lang.instance.getText("no_such_key"));
        Assert.Equal("Mission cleared", Lang.instance.getText("mission_cleared"));
        Assert.Equal("١٢ / ٣٠", Lang.instance.fixNumber("12 / 30"));
    }
}
