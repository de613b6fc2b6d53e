/*
 * Plays a text script against the game, one command per line. Start resets the engine, registers
 * the scenes, sets the platform and loads Title. Execute splits a line into words and dispatches
 * on the first one: scene loads, timed runs, clicks, key/touch/mouse input, PlayerPrefs, or a
 * printed view. Click reaches a public method by reflection, searching outward from the named
 * object. Show prints the visible texts, panels, actors and counts of live objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of Unity: starts the game, reads commands, feeds input and prints what a
/// person would see.
/// </summary>
public static class Host
{
    /// <summary>
    /// Script numbers and printed positions both use '.' as the decimal mark, whatever the
    /// machine's locale.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    /// <summary>A fresh engine with the game's scenes, started in "Title" on the given platform and its first frame run.</summary>
    public static void Start(RuntimePlatform platform = RuntimePlatform.Android)
    {
        Engine.Reset();
        Scenes.RegisterAll();
        // The platform is set before Title loads, so scripts that check it during the first frame
        // already see it.
        Application.platform = platform;
        Engine.LoadScene("Title");
        Engine.Step();
    }

    /// <summary>
    /// Bad text throws FormatException, which Main prints as an error line.
    /// </summary>
    static float Number(string text) => float.Parse(text, Invariant);

    public static void Execute(string line)
    {
        // Everything after '#' is dropped, and a null separator splits on any whitespace. For
        // example, "click Canvas ClickStage 2  # go" gives four words.
        string[] w = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            // This restarts the whole engine, not just the platform value.
            case "platform": Start(Enum.Parse<RuntimePlatform>(w[1])); break;
            case "load": Engine.LoadScene(w[1]); break;
            case "wait": Engine.Run(Number(w[1])); break;
            case "click": Click(w[1], w[2], w.Length > 3 ? w[3] : null); break;
            // A frame runs right after the press so the game's scripts see it.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); Engine.Step(); break;
            // Touch and release set state without running a frame, so a following wait lets the
            // game react.
            case "touch": Input.SetTouch(new Vector2(Number(w[1]), Number(w[2]))); break;
            case "release": Input.SetTouch(null); break;
            // Only the word "down" means pressed; any other fourth word means released.
            case "mouse": Input.SetMouse(new Vector3(Number(w[1]), Number(w[2])), w[3] == "down"); Engine.Step(); break;
            case "pref":
                // "pref x 5" stores the int 5, while "pref lang_code ar" stores a string.
                if (int.TryParse(w[2], out int value)) PlayerPrefs.SetInt(w[1], value);
                else PlayerPrefs.SetString(w[1], w[2]);
                break;
            case "prefs":
                foreach (var p in PlayerPrefs.All) Console.WriteLine("  pref " + p.Key + " = " + p.Value);
                break;
            case "show": Show(); break;
            // Main catches this and prints it, then goes on with the next line.
            default: throw new ArgumentException("unknown command " + w[0]);
        }
    }

    /// <summary>
    /// Calls a public method as a button's wiring would: on a component of the named active object,
    /// else of its parents, else of the object the button is wired to. A toggle flips first.
    /// </summary>
    public static void Click(string objectName, string method, string arg = null)
    {
        GameObject target = GameObject.Find(objectName) ?? throw new ArgumentException("no active object " + objectName);
        if (target.GetComponent<Button>() is Button button && !button.interactable) throw new ArgumentException(objectName + " cannot be pressed");
        Toggle toggle = target.GetComponent<Toggle>();
        // The toggle flips before the method runs, so a handler reading isOn sees the new state.
        if (toggle != null) toggle.isOn = !toggle.isOn;
        var owners = new List<GameObject>();
        // The search order is the target, then its ancestors up to the root, then every live
        // object; the first matching method wins.
        for (Transform t = target.transform; t != null; t = t.parent) owners.Add(t.gameObject);
        owners.AddRange(Engine.LiveObjects());
        int args = arg == null ? 0 : 1;
        foreach (MonoBehaviour b in owners.SelectMany(g => g.GetComponents<MonoBehaviour>()))
        {
            // A method matches when it has enough parameters for the given argument and every
            // remaining parameter is optional. With an argument given, a method with no parameters
            // cannot match.
            MethodInfo m = b.GetType().GetMethods().FirstOrDefault(m => m.Name == method &&
                m.GetParameters().Length >= args && m.GetParameters().Skip(args).All(p => p.IsOptional));
            if (m == null) continue;
            // The word is converted to the parameter's type, so "2" becomes int 2. Type.Missing
            // lets the remaining parameters take their defaults.
            object[] values = m.GetParameters().Select((p, i) =>
                i < args ? Convert.ChangeType(arg, p.ParameterType, Invariant) : Type.Missing).ToArray();
            // Exceptions thrown inside the method arrive wrapped, which is why Main prints
            // InnerException.
            m.Invoke(b, values);
            return;
        }
        throw new ArgumentException("no method " + method + " for " + objectName);
    }

    static int Count<T>() where T : Component => Engine.LiveObjects().Count(g => g.activeInHierarchy && g.GetComponent<T>() != null);

    public static void Show()
    {
        var live = Engine.LiveObjects().Where(g => g.activeInHierarchy).ToList();
        foreach (GameObject g in live)
        {
            Text text = g.GetComponent<Text>();
            if (text != null && text.text.Length > 0) Console.WriteLine("  " + g.name + ": " + text.text);
            if (g.name.EndsWith("Panel") || g.name.EndsWith("Box")) Console.WriteLine("  panel " + g.name);
        }
        if (Player.instance != null) Console.WriteLine("  player at " + Player.instance.transform.position);
        Boss boss = UnityEngine.Object.FindObjectOfType<Boss>();
        if (boss != null) Console.WriteLine("  boss at " + boss.transform.position);
        if (PowerManager.instance != null && PowerManager.instance.bossLife.enabled)
            Console.WriteLine("  boss bar " + PowerManager.instance.bossLife.transform.localScale.x.ToString("0.00", Invariant));
        ScoreManager score = ScoreManager.instance;
        if (score != null && score.starArea.activeInHierarchy) Console.WriteLine("  stars " + score.stars.Count(s => s.activeSelf));
        BackGround back = BackGround.instance;
        if (back != null)
            Console.WriteLine("  background " + back.bg.GetComponent<SpriteRenderer>().sprite.name + " at x " +
                back.bg.transform.position.x.ToString("0.00", Invariant) + ", " + back.bg1.transform.position.x.ToString("0.00", Invariant));
        Console.WriteLine("  enemies " + (Count<EnemyShip>() + Count<EnemyFreeShip>()) + ", asteroids " + Count<AsteroidController>() +
            ", shots " + (Count<BulletController>() + Count<EnemyBulletController>()) + ", coins " + Count<CoinController>() + ", gift boxes " + Count<BoxGift>());
    }
}
