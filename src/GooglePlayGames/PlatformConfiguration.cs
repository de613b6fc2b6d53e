/*
 * Chooses which play-games client the plugin runs with, holds fixed version values for the plugin,
 * and defines a serializable record for a scene-loading screen. The factory returns a placeholder
 * client inside the Unity editor and otherwise wraps an Android client inside a native client
 * built from the given configuration.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    #region PlayGamesClientFactory
    internal class PlayGamesClientFactory
    {
        public PlayGamesClientFactory()
        {
        }
        /// <summary>
        /// Callers get an IPlayGamesClient without knowing the platform. In the editor the config
        /// is ignored entirely, while on a device it is passed to the native client along with a
        /// new Android client.
        /// </summary>
        internal static IPlayGamesClient GetPlatformPlayGamesClient(PlayGamesClientConfiguration config)
        {
            if (UnityEngine.Application.isEditor)
            {
                Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            }
            
            Logger.d("Creating Android IPlayGamesClient Client");
            return new global::GooglePlayGames.Native.NativeClient(config, new global::GooglePlayGames.Android.AndroidClient());

        }
    }
    #endregion//PlayGamesClientFactory
    #region PluginVersion
    public class PluginVersion
    {
        public const string VersionKeyCPP        = "00911";
        public const string VersionKeyU5         = "00915";
        public const string VersionKey27Patch    = "00927a";
        public const string VersionKeyJarResolver = "00928";
        public const string VersionKeyNativeCRM = "00930";
        public const string VersionKeyJNIStats = "00934";
        public const string VersionKeyJarResolverDLL = "00935";
        public const int VersionInt = 2358;

        public const string VersionString = "0.9.36";

        public const string VersionKey = "00936";

        public const int MinGmsCoreVersionCode = 8487000;
        public const string PlayServicesVersionConstraint = "9+";

    }
    #endregion//PluginVersion
}
namespace Belranix.SceneLoader
{
    using UnityEngine;
    using System;

    /// <summary>
    /// Serializable so Unity can show and save these fields inside another component's inspector;
    /// Header and TextArea only change how the inspector lays them out.
    /// </summary>
    [Serializable]
    public class bl_SceneLoaderInfo
    {
        [Header("References")]
        public Sprite[] Backgrounds;

        [Header("Settings")]
        public string SceneName = "Scene Name";
        public string DisplayName = "Display Name";
        [TextArea(3, 7)]
        public string Description = string.Empty;
    }
}
