using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The engine's part for the main scene: loads it, runs frames at 60 a second and reads one command
/// a line (back, down X Y, drag X Y, up X Y, tap X Y, wait S, show, quit) until Application.Quit or
/// the end of input.
/// </summary>
static class Program
{
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static long frames;

    static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        MainScene.Load();
        for (int i = 0; i < args.Length; i += 2)
        {
            var value = i + 1 < args.Length ? args[i + 1] : null;
            if (args[i] == "--stage" && int.TryParse(value, out var stage)) _Data._Instance.SkinIndex_Stage = stage;
            else if (args[i] == "--skin" && int.TryParse(value, out var skin)) _Data._Instance.SkinIndex_Player = skin;
            else if (args[i] == "--language" && Enum.GetNames<SystemLanguage>().Contains(value, StringComparer.OrdinalIgnoreCase))
                _Data._Instance.UserLanguage = Enum.Parse<SystemLanguage>(value, true);
            else { Console.Error.WriteLine("usage: [--stage N] [--skin N] [--language NAME]"); return 2; }
        }

        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Console.WriteLine("Main scene loaded. Commands: back, down X Y, drag X Y, up X Y, tap X Y, wait S, show, quit");
        while (!Application.HasQuit)
        {
            if (lines.TryTake(out var command)) Execute(command.Trim());
            else if (lines.IsCompleted) break;
            Frame();
        }
        return 0;
    }

    /// <summary>One frame, paced to 60 a second.</summary>
    static void Frame()
    {
        Engine.Frame();
        frames++;
        var wait = frames * 1000 / 60 - clock.ElapsedMilliseconds;
        if (wait > 0) Thread.Sleep((int)wait);
    }

    static void Execute(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "back": Input.Press(KeyCode.Escape); break;
                case "down": EventSystem.Down(Point(words)); break;
                case "drag": EventSystem.Drag(Point(words)); break;
                case "up": EventSystem.Up(Point(words)); break;
                case "tap": EventSystem.Down(Point(words)); EventSystem.Up(Point(words)); break;
                case "wait":
                    for (int i = (int)(float.Parse(words[1]) * 60); i > 0 && !Application.HasQuit; i--) Frame();
                    break;
                case "show": Show(); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("unknown command: " + command); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("bad command: " + command);
        }
    }

    static bool Visible(GameObject go) =>
        (go.GetComponent<UnityEngine.UI.Image>()?.enabled ?? false) || go.GetComponent<UnityEngine.UI.Text>() != null || (go.GetComponent<Renderer>()?.enabled ?? false);

    static Vector2 Point(string[] words) => new Vector2(float.Parse(words[1]), float.Parse(words[2]));

    /// <summary>
    /// What the screen shows: the active objects with an image, text or sprite, with position and scale,
    /// the sprite's name, the colour where it is not white and the text.
    /// </summary>
    static void Show()
    {
        foreach (var go in Engine.Hierarchy().Where(g => g.activeInHierarchy && Visible(g)))
        {
            var path = go.name;
            for (var t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            var image = go.GetComponent<UnityEngine.UI.Image>();
            var renderer = go.GetComponent<SpriteRenderer>();
            var sprite = image != null ? image.sprite : renderer?.sprite;
            var color = image?.color ?? renderer?.color ?? Color.white;
            var text = go.GetComponent<UnityEngine.UI.Text>();
            Console.WriteLine($"{path} at {(Vector2)go.transform.position} scale {go.transform.lossyScale.x:0.##}"
                + (sprite != null ? " sprite " + sprite.name : "") + (color != Color.white ? " colour " + color : "")
                + (text != null ? $" text \"{text.text}\"" : ""));
        }
        if (GoogleMobileAds.Api.BannerView.Showing.Count > 0) Console.WriteLine("[ad banner]");
    }
}
