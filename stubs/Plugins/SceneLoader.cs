// Stand-in for the loading-screen plug-in: GetLoader is the loader object in the scene, if there
// is one, and its LoadLevel loads that scene behind a loading screen.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class bl_SceneLoaderUtils
{
    public static Belranix.SceneLoader.bl_SceneLoader GetLoader
    {
        get { return Object.FindObjectOfType<Belranix.SceneLoader.bl_SceneLoader>(); }
    }
}

namespace Belranix.SceneLoader
{
    public class bl_SceneLoader : MonoBehaviour
    {
        public void LoadLevel(string sceneName)
        {
            Engine.Event("loading screen for " + sceneName);
            SceneManager.LoadScene(sceneName);
        }
    }
}
