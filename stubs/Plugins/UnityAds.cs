// Stand-in for the Unity Ads plug-in: Initialize keeps the game id, Show prints the placement.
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

        public static void Show(string placementId)
        {
            Engine.Event("ad video " + placementId + " for " + gameId);
        }
    }
}
