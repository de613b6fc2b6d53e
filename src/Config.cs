/*
 * Static game-wide state and progress saved in PlayerPrefs. The screen-edge points start at zero
 * and are filled in by gameplay code. gameStatus is one integer that the set and is helpers write
 * and test; enemies check isPlayingGame each tick to freeze. Counters for plays, coins, items,
 * experience, best completed scene and the rate-for-gift flags each update by a get followed by a
 * set. Platform checks, a network check and a scene loader with a fallback round it out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Config
{

    /// <summary>
    /// Enemies and coins read these as screen bounds. Each holds what gameplay code last wrote, or
    /// zero until then.
    /// </summary>
    public static Vector3 vBottomLeft = new Vector3();
    public static Vector3 vTopLeft = new Vector3();
    public static Vector3 vTopRight = new Vector3();
    public static Vector3 vBottomRight = new Vector3();
    public static float heroMovingSpeed = 0.15f;

    public static float platformRate = 1.0f;

    public static int currentScene = 0;
    public static string fromScene = "Title";
    public static int maxStage = 26; //25 stage + 1(boss)
    public static int characterFromStageIndex = 100;

    public static string rateiOSURL = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
    public static string rateAndroidURL = "market://details?id=com.example.robotbattle";
    public static string rateWebURL = "http://studio.example/robot-battle/";

    public static string facebookShareURL = "https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.robotbattle";
    public static string twitterShareURL = "https://twitter.com/home?status=https://play.google.com/store/apps/details?id=com.example.robotbattle";
    public static string facebookPageURL = "https://www.facebook.com/examplestudio";
    public static string twitterURL = "https://twitter.com/examplestudio";
    public static string facebookGroupURL = "https://www.facebook.com/groups/YOUR_GROUP_ID/";
    public static string googlePlusURL = "https://plus.google.com/+ExampleStudio/posts";

    public static int gameStatus = 1; //0-title, 1 - playing, 2- end game, 3- pause

    public static bool isShowingAds = true;

    public static void setPauseGame()
    {
        Config.gameStatus = 3;
    }

    public static int getNumOfPlay()
    {
        return PlayerPrefs.GetInt("NoOfPlay", 0);
    }

    /// <summary>
    /// Counting starts at 0 when the key is missing. The third call stores 3, and from then on each
    /// call sets the ads reward flag.
    /// </summary>
    public static void increaseNoOfPlay()
    {
        int NoOfPlay = Config.getNumOfPlay();
        NoOfPlay += 1;
        PlayerPrefs.SetInt("NoOfPlay", NoOfPlay);

        if (NoOfPlay >= 3)
        {
            PeltaLorAdsService.instance.isStartedAdsReward = true;//start calling ads
        }
    }

    public static int getTotalCoin()
    {
        return PlayerPrefs.GetInt("total_coin", 0);
    }

    public static void setTotalCoin(int num)
    {
        PlayerPrefs.SetInt("total_coin", num);
    }

    /// <summary>
    /// Example: stored 40 with num 5 saves 45. A negative num lowers the total with no floor.
    /// </summary>
    public static void addToTotalCoin(int num)
    {
        int coin = getTotalCoin();
        coin += num;
        setTotalCoin(coin);
    }

    public static void setupShowingAds()
    {
        int isShow = PlayerPrefs.GetInt("is_showing_ads", 1);
        if (isShow == 0)
        {
            Config.isShowingAds = false;
        }
        else
        {
            Config.isShowingAds = true;
        }
    }


    /// <summary>
    /// A key never written counts as defaultNum, so an item starts at 2 unless the caller passes
    /// another default.
    /// </summary>
    public static int getItemNumByKey(string itemKey, int defaultNum = 2)
    {
        return PlayerPrefs.GetInt(itemKey, defaultNum);
    }

    public static void setItemNumByKey(string itemKey, int num)
    {
        PlayerPrefs.SetInt(itemKey, num);
    }

    public static void addItemNumByKey(string itemKey, int num = 1)
    {
        int oldNum = getItemNumByKey(itemKey, 2);
        oldNum += num;
        setItemNumByKey(itemKey, oldNum);
    }

    /// <summary>
    /// Writes nothing and returns false when fewer than num remain. Example: an unset key holds 2,
    /// so removing 2 stores 0 and returns true, while removing 3 returns false.
    /// </summary>
    public static bool removeItemNumByKey(string itemKey, int num = 1)
    {
        int oldNum = getItemNumByKey(itemKey, 2);
        if (oldNum >= num)
        {
            oldNum -= num;
            setItemNumByKey(itemKey, oldNum);
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void setShowingAds(bool isShowingAds)
    {
        PlayerPrefs.SetInt("is_showing_ads", 0);
        Config.isShowingAds = false;
    }

    public static int getSceneCompletedIndex()
    {
        return PlayerPrefs.GetInt("scene_index", 0);
    }

    /// <summary>
    /// Only raises the stored index and returns true when it changed. Example: with 4 stored,
    /// sIndex 4 returns false and sIndex 5 returns true.
    /// </summary>
    public static bool updateSceneCompletedIndex(int sIndex)
    {
        bool res = false;
        if (sIndex > getSceneCompletedIndex())
        {
            PlayerPrefs.SetInt("scene_index", sIndex);
            res = true;
        }
        return res;
    }



    public static void setPlayGame()
    {
        Config.gameStatus = 1;
    }

    public static bool isPauseGame()
    {
        return (Config.gameStatus == 3);
    }

    public static void setEndGame()
    {
        Config.gameStatus = 2;
    }

    public static void setTitleGame()
    {
        Config.gameStatus = 0;
    }

    public static int getGameStatus()
    {
        return Config.gameStatus;
    }

    public static bool isPlayingGame()
    {
        return (gameStatus == 1);
    }

    public static bool isEndGame()
    {
        return (gameStatus == 2);
    }

    public static bool isIOS()
    {
        return (Application.platform == RuntimePlatform.IPhonePlayer);
    }

    public static bool isAndroid()
    {
        return (Application.platform == RuntimePlatform.Android);
    }


    public static bool isEditor()
    {
        return (Application.platform == RuntimePlatform.OSXEditor);
    }

    /// <summary>
    /// True only while rate_for_gift is 1 and the gift has not been claimed. Once setRatedGift runs
    /// it stays false until resetGift.
    /// </summary>
    public static bool getIsRateForGift()
    {
        int isRatedGift = PlayerPrefs.GetInt("rated_for_giftbox", 0);
        if (isRatedGift == 1)
        {
            return false;
        }

        int rateGift = PlayerPrefs.GetInt("rate_for_gift", 0);

        return (rateGift == 1);
    }

    public static void setRateGiftAvailable(bool val)
    {
        if (val == true)
        {
            PlayerPrefs.SetInt("rate_for_gift", 1);
        }
        else
        {
            PlayerPrefs.SetInt("rate_for_gift", 0);
        }
    }

    public static void setRatedGift()
    {
        PlayerPrefs.SetInt("rated_for_giftbox", 1);//rated for gift 1 time only
    }

    public static bool getRatedForGift()
    {
        int isRatedGift = PlayerPrefs.GetInt("rated_for_giftbox", 0);
        return (isRatedGift == 1);
    }

    public static void resetGift()
    {
        PlayerPrefs.SetInt("rated_for_giftbox", 0);
        PlayerPrefs.SetInt("rate_for_gift", 0);
    }




    /// <summary>
    /// Uses the scene loader when one exists; otherwise loads the scene directly by name.
    /// </summary>
    public static void LoadLevel(string levelString)
    {
        if (bl_SceneLoaderUtils.GetLoader != null)
            bl_SceneLoaderUtils.GetLoader.LoadLevel(levelString);
        else
            SceneManager.LoadScene(levelString);
    }

    public static int getExp()
    {
        return PlayerPrefs.GetInt("exp_total", 0);
    }

    public static void setExp(int num)
    {
        PlayerPrefs.SetInt("exp_total", num);
    }

    public static void addExp(int num)
    {
        int exp = getExp();
        exp += num;
        setExp(exp);
    }


    /// <summary>
    /// Restores normal speed after anything that slowed or stopped time.
    /// </summary>
    public static void resetTimeScale()
    {
        Time.timeScale = 1f;
    }


    public static int getMaxStage()
    {
        return Config.maxStage;
    }


    /// <summary>
    /// Any reachability other than NotReachable counts as connected, so this reports a network
    /// route, not that a server answers.
    /// </summary>
    public static bool isConnectedInternet()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

}
