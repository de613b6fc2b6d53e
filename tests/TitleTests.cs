/*
 * Tests the title screen by clicking its buttons and pressing Escape, then checking sounds, saved
 * settings, panels, scene changes, opened URLs, sign-in and coin rewards. Each test starts from
 * the title scene and reloads it when it needs fresh saved state. The last test runs a local HTTP
 * listener to see how the install ping behaves when the post fails and when it succeeds.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The title's jobs, clicked as its buttons are.</summary>
public class TitleTests : GameTest
{
    [Fact]
    public void OpeningTheTitlePlaysMusicShowsSavedTogglesInitialisesAdsAndSignsIn()
    {
        // Opening the title plays background1 once, initialises ads and signs in.
        Run(0.1f);
        Assert.Equal(1, Count("sound background1"));
        Assert.True(Advertisement.isInitialized);
        Assert.True(Social.localUser.authenticated);
        // The reward ads button is hidden again within three seconds until three plays have been
        // counted, after which it is shown.
        TitleCanvasHandler.instance.rewardAdsButton.SetActive(true);
        Run(3);
        Assert.False(TitleCanvasHandler.instance.rewardAdsButton.activeSelf);
        for (int play = 0; play < 3; play++) Config.increaseNoOfPlay();
        Run(3);
        Assert.NotNull(Obj("RewardAdsButton"));

        PlayerPrefs.SetString("sound_on", "off");
        PlayerPrefs.SetString("music_on", "off");
        Engine.LoadScene("Title");
        Run(0.1f);
        // Reloading the title does not add a second background1 or a second AdmobAds, and the
        // toggles show the saved "off" values.
        Assert.Equal(1, Count("sound background1"));
        Assert.False(TitleCanvasHandler.instance.toggleSound.isOn);
        Assert.False(TitleCanvasHandler.instance.toggleMusic.isOn);
        Assert.Single(All<AdmobAds>());
    }

    [Fact]
    public void SoundAndMusicTogglesAreSavedAndSilenceTheGame()
    {
        Run(0.1f);
        Click("Canvas", "ClickShowSetting");
        Click("ToggleSound", "ClickToggleSound");
        Assert.Equal("off", PlayerPrefs.GetString("sound_on"));
        // Count("sound ") counts every sound played so far, so an unchanged count means muting
        // silenced the next click.
        int sounds = Count("sound ");
        Click("Canvas", "ClickShowLangPanel");
        Assert.Equal(sounds, Count("sound "));

        Click("ToggleMusic", "ClickToggleMusic");
        Assert.Equal("off", PlayerPrefs.GetString("music_on"));
        // Turning music off stops background1, and turning it back on saves "on" and resumes it.
        Assert.False(SoundManager.instance.background1.isPlaying);
        Click("ToggleMusic", "ClickToggleMusic");
        Assert.Equal("on", PlayerPrefs.GetString("music_on"));
        Assert.True(SoundManager.instance.background1.isPlaying);
    }

    [Fact]
    public void EscapeClosesTheTopPanelInOrderElseOpensTheQuitBox()
    {
        Config.setRateGiftAvailable(true);
        Engine.LoadScene("Title");
        Run(0.1f);
        Click("Canvas", "ClickShowSetting");
        Click("Canvas", "ClickShowLangPanel");
        // Escape closes the settings panel before the language panel, even though the language
        // panel was opened after it.
        Host.Execute("key Escape");
        Assert.Null(Obj("SettingPanel"));
        Assert.NotNull(Obj("LangPanel"));
        Host.Execute("key Escape");
        Assert.Null(Obj("LangPanel"));
        Click("Canvas", "ClickShowPeltaLorAdsPanel");
        Host.Execute("key Escape");
        Assert.Null(Obj("AdsPanel"));

        // The gift button is present because the rate gift was made available at the start of this
        // test.
        Click("GiftButton", "ClickShowGift");
        Click("GiftBoxPanel", "ClickCloseGiftBox");
        Assert.Null(Obj("GiftBoxPanel"));

        // With no panel open, Escape opens the quit box. ClickCloseMe or a second Escape closes
        // it, and ClickQuit quits.
        Host.Execute("key Escape");
        Click("QuitBox", "ClickCloseMe");
        Assert.Null(Obj("QuitBox"));
        Host.Execute("key Escape");
        Host.Execute("key Escape");
        Assert.Null(Obj("QuitBox"));
        Host.Execute("key Escape");
        Click("QuitBox", "ClickQuit");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void PlayFreeStageAndMarketOpenTheirScenesThroughTheLoader()
    {
        // Each button opens its scene through the loading screen, and the load completes after one
        // step.
        foreach (var (button, scene) in new[] { ("ClickToGame", "Stage"), ("ClickFreeStage", "FreeCoin"), ("ClickMarket", "Market") })
        {
            Engine.LoadScene("Title");
            Click("Canvas", button);
            Engine.Step();
            Assert.Equal(scene, Engine.SceneName);
            Assert.True(Saw("loading screen for " + scene));
        }
    }

    [Fact]
    public void LinksOpenTheirAddressesForThePlatform()
    {
        Click("Canvas", "ClickShareFacebook");
        Click("Canvas", "ClickShareTwitter");
        Click("Canvas", "ClickRateUs");
        Assert.True(Saw("open URL " + Config.facebookShareURL));
        Assert.True(Saw("open URL " + Config.twitterShareURL));
        Assert.True(Saw("open URL " + Config.rateAndroidURL));
        // Rating and the ads link go to the iOS URLs on iPhone and to the web URLs in the editor.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Click("Canvas", "ClickRateUs");
        Click("Canvas", "ClickAds");
        Assert.True(Saw("open URL " + Config.rateiOSURL));
        Assert.True(Saw("open URL itms-apps://itunes.apple.com/app/idYOUR_IOS_APP_ID"));
        Application.platform = RuntimePlatform.OSXEditor;
        Click("Canvas", "ClickRateUs");
        Click("Canvas", "ClickAds");
        Assert.True(Saw("open URL " + Config.rateWebURL));
        Assert.True(Saw("open URL https://play.google.com/store/apps/details?id=com.peltalor.goldminer"));
    }

    [Fact]
    public void RatingGiftIsOfferedUntilRatedOpensTheStoreAddsCoinsThanksAndCloses()
    {
        // The gift button is shown only when the rate-for-gift flag is saved.
        Assert.Null(Obj("GiftButton"));
        PlayerPrefs.SetInt("rate_for_gift", 1);
        Engine.LoadScene("Title");
        Engine.Step();
        Click("GiftButton", "ClickShowGift");
        Click("Gift", "ClickRateGiftBox");
        Assert.True(Saw("open URL " + Config.rateAndroidURL));
        Assert.True(Config.getRatedForGift());
        // After rating, the 2000 coins arrive between 0.4 and 0.6 seconds later, with a thanks
        // message. The panel closes within three more seconds, and the button does not return once
        // the gift is rated.
        Run(0.4f);
        Assert.Equal(0, Config.getTotalCoin());
        Run(0.2f);
        Assert.Equal(2000, Config.getTotalCoin());
        Assert.NotNull(Obj("Thanks"));
        Run(3);
        Assert.Null(Obj("GiftBoxPanel"));
        Engine.LoadScene("Title");
        Engine.Step();
        Assert.Null(Obj("GiftButton"));
    }

    [Fact]
    public void LeaderboardAndAchievementsShowOnceSignedIn()
    {
        // A reported score is shown on the leaderboard once the player is signed in.
        Run(0.1f);
        MyGamePlayService.reportScore(120);
        Click("Canvas", "ClickShowLeaderBoard");
        Click("Canvas", "ClickShowArchivement");
        Assert.True(Saw("leaderboard LEADERBOARD_ID: 120"));
        Assert.True(Saw("achievements:"));

        // In the editor nobody signs in, so the leaderboard is not shown.
        Host.Start(RuntimePlatform.OSXEditor);
        Run(0.1f);
        Click("Canvas", "ClickShowLeaderBoard");
        Assert.True(Saw("play games: no sign-in in the editor"));
        Assert.False(Saw("leaderboard"));
    }

    [Fact]
    public void LanguagePanelChoosesArabicAndCountersUseArabicIndicDigits()
    {
        Click("Canvas", "ClickShowLangPanel");
        Click("LangPanel", "ClickChooseLanguage", "ar");
        Assert.Equal("ar", PlayerPrefs.GetString("lang_code"));
        Assert.Equal("فشلت المهمة", Lang.instance.getText("mission_fail"));
        // After choosing Arabic, the level's kills and life counters use Arabic-Indic digits.
        Level(0);
        Assert.Equal("٠", Label("Kills"));
        Assert.Equal("١٠٠ / ١٠٠", Label("Life"));
    }

    [Fact]
    public void InstallPingIsPostedOncePerDeviceAndTriedAgainAfterAFailure()
    {
        // A free loopback port is reserved and then released, so the first ping is sent to an
        // address where nothing is listening.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        Environment.SetEnvironmentVariable("SANALYTICS_URL", url);
        try
        {
            Engine.LoadScene("Title");
            Run(1);
            // The failed post leaves the saved flag at 0, so the ping will be tried again.
            Assert.Equal(0, PlayerPrefs.GetInt("sanalytics_requested"));

            var ids = new List<string>();
            using var server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // Records the game_id of every request until the listener stops.
            Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext context = server.GetContext();
                    lock (ids) ids.Add(context.Request.QueryString["game_id"]);
                    context.Response.Close();
                }
            });
            // Two title loads with the server up send a single ping with game_id 1001 and set the
            // flag to 1.
            Engine.LoadScene("Title");
            Run(2);
            Engine.LoadScene("Title");
            Run(1);
            Assert.Equal(1, PlayerPrefs.GetInt("sanalytics_requested"));
            lock (ids) Assert.Equal(new[] { "1001" }, ids);
        }
        finally
        {
            // Clears the URL override even when an assertion fails.
            Environment.SetEnvironmentVariable("SANALYTICS_URL", null);
        }
    }
}
