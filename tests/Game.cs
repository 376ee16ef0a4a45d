using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the game from build index 0 to the menu of ColorBlockBump, as the start does.
static class Game
{
    public static MenuMangarer_ColorBlocks Menu => MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls;

    public static void Launch(string channel = null, params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Host.Start(channel);
        Host.Wait(1.5f);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static Transform Level => GameObject.FindWithTag("level").transform;
    public static GameObject Child(string name) => Enumerable.Range(0, Level.childCount).Select(Level.GetChild).First(t => t.name == name).gameObject;
    public static void Tap(string name) => Assert.Equal("", Host.Tap(name));
    public static bool Shown(string name) => Get<CanvasGroup>(name).alpha > 0;
}
