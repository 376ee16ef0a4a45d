using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game from build index 0 through the scenes of example/, as the start does.
static class Game
{
    public static MenuMangarer_ColorBlocks Menu => MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls;
    public static GameObject Ball => GameObject.Find("Player");
    public static Transform Level => GameObject.FindWithTag("level").transform;

    // Build index 0, with these values saved.
    public static void Open(string channel, params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Host.Start(channel);
    }

    // To the menu of ColorBlockBump.
    public static void Launch(string channel = null, params (string key, int value)[] prefs)
    {
        Open(channel, prefs);
        Host.Wait(1.5f);
    }

    public static void StartRun(params (string key, int value)[] prefs)
    {
        Launch(null, prefs);
        Tap("MainMenu");
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static bool Shown(string name) => Get<CanvasGroup>(name).alpha > 0;
    public static void Tap(string name) => Assert.Equal("", Host.Tap(name));
    public static Transform[] Children => Enumerable.Range(0, Level.childCount).Select(Level.GetChild).ToArray();
    public static GameObject Child(string name) => Children.First(t => t.name == name).gameObject;

    // Plays frames until the condition holds, for at most that many seconds.
    public static void Until(Func<bool> condition, float seconds = 15)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) PlayerLoop.Frame();
        Assert.True(condition());
    }

    // A finger laid on the road under one point and dragged to another.
    public static void Drag(Vector3 from, Vector3 to)
    {
        Vector3 a = Camera.main.WorldToScreenPoint(from), b = Camera.main.WorldToScreenPoint(to);
        Host.Run($"press {a.x} {a.y}");
        Host.Run($"move {b.x} {b.y}");
    }

    // A block of the other colour put in the ball's way.
    public static void Crash(string block = "AgainstBlock")
    {
        Child(block).transform.position = Ball.transform.position + new Vector3(0, 0, 1);
        Until(() => !Menu.GameStateOn, 1);
    }

    public static void Finish() => Until(() => Shown("CompletePanel"));
}
