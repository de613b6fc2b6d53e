using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine (no objects, time 0, no saved data) with the game's
/// scenes, in "Title" on Android with its first frame run, as the start in play/ does.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Out = null;
        Host.Start();
    }

    protected static void Run(float seconds) => Engine.Run(seconds);
    protected static void Click(string obj, string method, string arg = null) => Host.Click(obj, method, arg);
    protected static int Count(string text) => Engine.Events.Count(e => e.Contains(text));
    protected static bool Saw(string text) => Count(text) > 0;
    protected static GameObject Obj(string name) => GameObject.Find(name);
    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static T[] All<T>() where T : Component => Engine.LiveObjects().Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
    protected static string Label(string name) => Obj(name).GetComponent<Text>().text;

    /// <summary>Opens a level as the stage screen does and runs its first frame.</summary>
    protected static SceneSetup Level(int index)
    {
        Config.currentScene = index;
        Engine.LoadScene("Scene" + index);
        Engine.Step();
        return GameManager.getInstance().getScene();
    }

    /// <summary>Something at the player's position, so that it touches the player next frame.</summary>
    protected static T AtPlayer<T>(T prefab) where T : Object =>
        Object.Instantiate(prefab, Player.instance.transform.position, Quaternion.identity);
}
