/*
 * Signs the player in to Google Play Games through Unity's Social API and wraps leaderboard,
 * achievement and score calls around that sign-in. Each entry point builds a default client
 * configuration, activates the Play Games platform as Social.Active, sets the default leaderboard
 * and then authenticates. The show methods open a UI only once authentication succeeds.
 * Achievement unlocks are remembered in PlayerPrefs so each one is reported once, and both reports
 * and scores are dropped while the user is signed out.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class MyGamePlayService : MonoBehaviour {

    public static void auth()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        // This must come after Activate, because setDefaultLeaderBoard casts Social.Active to
        // PlayGamesPlatform and that cast only holds once the platform is active.
        setDefaultLeaderBoard();
        // The sign-in result is ignored here; the other methods check localUser.authenticated
        // before they act.
        Social.localUser.Authenticate((bool success) =>
        {
        });
    }

    public static void setDefaultLeaderBoard()
    {
        ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI("LEADERBOARD_ID");
    }

    public static void authAndShowLeaderBoard()
    {

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        setDefaultLeaderBoard();
        Social.localUser.Authenticate((bool success) =>
        {
            // A failed sign-in opens nothing and reports no error.
            if (success)
            {
                Social.ShowLeaderboardUI();
            }
        });
    }

    public static void authAndShowArchivement()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        setDefaultLeaderBoard();
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Social.ShowAchievementsUI();
            }
        });
    }

    public static void showLeaderBoard()
    {
        // When signed out, this goes through authAndShowLeaderBoard, which initializes the
        // platform again and opens the leaderboard only if sign-in succeeds.
        if (!Social.Active.localUser.authenticated)
        {
            authAndShowLeaderBoard();
            return;
        }

        Social.ShowLeaderboardUI();
        
    }

    public static void showArchivementUI()
    {
        // This follows the same signed-out path as showLeaderBoard, with the achievements UI at
        // the end.
        if (!Social.Active.localUser.authenticated)
        {
            authAndShowArchivement();
            return;
        }

        Social.ShowAchievementsUI();
    }

    public static void reportArchivementWithCheck(string id)
    {
        // The PlayerPrefs flag stays 0 until a report succeeds; for id "abc" the key is
        // "archivement_abc".
        string tprefsID = "archivement_" + id;
        if (PlayerPrefs.GetInt(tprefsID, 0) == 0)
        {
            Social.ReportProgress(id, 100, (bool success) => {
                if (success)
                {
                    // The flag is set only on success, so a failed report is retried on the next
                    // call with the same id.
                    PlayerPrefs.SetInt(tprefsID, 1);
                }
            });
        }
    }

    public static void reportArchivement( int levelIndex = 0 )
    {
        if(!Social.Active.localUser.authenticated)
        {
            return;
        }

        // Nine level indices unlock achievements: 1, 3, 6, 10, 15, 18, 20, 23 and 26. Any other
        // index, including the default 0, reports nothing.
        switch(levelIndex)
        {
            case 1:
                reportArchivementWithCheck("ACHIEVEMENT_ID_1");
                break;
            case 3:
                reportArchivementWithCheck("ACHIEVEMENT_ID_2");
                break;
            case 6:
                reportArchivementWithCheck("ACHIEVEMENT_ID_3");
                break;
            case 10:
                reportArchivementWithCheck("ACHIEVEMENT_ID_4");
                break;
            case 15:
                reportArchivementWithCheck("ACHIEVEMENT_ID_5");
                break;
            case 18:
                reportArchivementWithCheck("ACHIEVEMENT_ID_6");
                break;
            case 20:
                reportArchivementWithCheck("ACHIEVEMENT_ID_7");
                break;
            case 23:
                reportArchivementWithCheck("ACHIEVEMENT_ID_8");
                break;
            case 26:
                reportArchivementWithCheck("ACHIEVEMENT_ID_9");
                break;
            default: break;
        }
    }

    public static void reportScore(int scoreNum = 0)
    {

        if (!Social.Active.localUser.authenticated)
        {
            return;
        }

        // The outcome is ignored, so a failed score report is not retried.
        Social.ReportScore(scoreNum, "LEADERBOARD_ID", (bool success) => {
            
        });
    }

}
