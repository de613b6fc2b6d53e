// Stand-in for the Unity Ads plug-in: Initialize keeps the game id, a video is ready once it has
// been called, and Show prints the placement.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static string gameId;

        static Advertisement()
        {
            Engine.Resetting += () => { gameId = null; isInitialized = false; };
        }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string id)
        {
            gameId = id;
            isInitialized = true;
        }

        public static bool IsReady() => isInitialized;

        public static void Show(string placementId)
        {
            Engine.Event("ad video " + placementId + " for " + gameId);
        }
    }
}
