// The start: does the host's part of a Unity player on Android. It registers the scenes, sends the
// channel as the Java side does, loads build index 0 and plays the commands read from standard
// input, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : null);
        string line;
        while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
        {
            try { Console.Write(Host.Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }
}

public static class Host
{
    // channel: 1 Oppo, 2 Vivo, 3 Mi; null leaves it unset.
    public static void Start(string channel)
    {
        PlayerLoop.Reset();
        Scenes.Register();
        Activity.Channel = channel;
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait": Wait(Number(1)); break;
            case "show": return Show();
            case "tap": return Tap(string.Join(" ", words.Skip(1)));
            case "press": Input.Press(Number(1), Number(2)); PlayerLoop.Frame(); break;
            case "move": Input.Move(Number(1), Number(2)); PlayerLoop.Frame(); break;
            case "release": Input.Release(); PlayerLoop.Frame(); break;
            case "key": Input.Key(Enum.Parse<KeyCode>(words[1])); PlayerLoop.Frame(); break;
            case "send": Activity.UnitySendMessage(words[1], words[2], words.Length > 3 ? words[3] : ""); PlayerLoop.Frame(); break;
            default: return "unknown command: " + words[0] + "\n";
        }
        return "";
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60) && !PlayerLoop.quit; i++) PlayerLoop.Frame();
    }

    // As a touch would: only when it is active and no CanvasGroup above it blocks raycasts; a Button
    // when it is interactable. Any other object: a touch on its point of the screen.
    public static string Tap(string name)
    {
        var target = GameObject.Find(name);
        var button = target?.GetComponent<Button>();
        if (target == null) { PlayerLoop.Frame(); return "no active object " + name + "\n"; }
        bool blocked = false;
        for (var t = target.transform; t != null; t = t.parent)
            blocked |= t.GetComponent<CanvasGroup>() is CanvasGroup g && !g.blocksRaycasts;
        if (blocked || button != null && !button.interactable) { PlayerLoop.Frame(); return name + " can't be tapped\n"; }
        if (button != null)
        {
            PlayerLoop.Frame(() => button.onClick.Invoke());
            return "";
        }
        var point = Camera.main.WorldToScreenPoint(target.transform.position);
        Input.Press(point.x, point.y);
        PlayerLoop.Frame();
        Input.Release();
        return "";
    }

    // The screen: active texts, panels and animator states, and the saved score, keys and level.
    public static string Show()
    {
        var s = new StringBuilder();
        foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text ?? go.GetComponent<TextMeshPro>()?.text;
            if (text != null) s.AppendLine($"{go.name}: \"{text}\"");
            if (go.GetComponent<CanvasGroup>() is CanvasGroup g) s.AppendLine($"{go.name}: {(g.alpha > 0 ? "shown" : "hidden")}");
            if (go.GetComponent<Animator>()?.state is string state) s.AppendLine($"{go.name}: playing {state}");
            if (go.GetComponent<Slider>() is Slider slider) s.AppendLine($"{go.name}: {slider.value:F2}");
            if (go.GetComponent<Button>() is Button b && b.interactable) s.AppendLine($"{go.name}: button");
        }
        s.AppendLine($"score {PlayerPrefs.GetInt("score")}, keys {PlayerPrefs.GetInt("keyno")}, level {PlayerPrefs.GetInt("LvlNum") + 1}");
        return s.ToString();
    }
}
