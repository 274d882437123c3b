using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. Sets the player's folders, builds the start scene, runs
/// the player loop in real time at about 30 frames a second, sends the application messages, and
/// takes the commands of TextScreen from a script file (if one is named) and then from standard
/// input, one a line, while the loop keeps running. Stops when the game has quit.
/// Usage: Host [--data DIR] [script.txt]
/// </summary>
public static class Program
{
    const float FrameTime = 1f / 30f;

    static readonly BlockingCollection<string> s_Commands = new BlockingCollection<string>();
    static bool s_Paused;

    public static int Main(string[] args)
    {
        string dataDir = null;
        string script = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) dataDir = args[++i];
            else script = args[i];
        }
        Application.persistentDataPath = Path.GetFullPath(dataDir ?? Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "GameClient"));
        Console.OutputEncoding = System.Text.Encoding.UTF8;

        new Thread(() => ReadCommands(script)) { IsBackground = true, Name = "commands" }.Start();

        StartScene.Build();
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        PlayerLoop.Frame(FrameTime);
        PlayerLoop.SendApplicationMessage("OnApplicationPause", false);
        PlayerLoop.SendApplicationMessage("OnApplicationFocus", true);

        IEnumerator command = null;
        while (!Application.quitRequested)
        {
            if (command == null && s_Commands.TryTake(out string line)) command = Run(line);
            try
            {
                if (command != null && !command.MoveNext()) command = null;
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + e.Message);
                command = null;
            }
            if (Application.quitRequested) break;

            double now = clock.Elapsed.TotalSeconds;
            double wait = last + FrameTime - now;
            if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            now = clock.Elapsed.TotalSeconds;
            if (!s_Paused) PlayerLoop.Frame((float)Math.Min(now - last, 0.25));
            last = now;
        }
        Console.WriteLine("(quit)");
        return 0;
    }

    /// <summary>The lines of the script file, then of standard input.</summary>
    static void ReadCommands(string script)
    {
        if (script != null)
            foreach (string line in File.ReadAllLines(script)) s_Commands.Add(line);
        string input;
        while ((input = Console.ReadLine()) != null) s_Commands.Add(input);
    }

    /// <summary>One command; it yields once a frame while it lasts.</summary>
    static IEnumerator Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return null;
        Console.WriteLine("> " + line);
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "show": TextScreen.Show(); return null;
            case "click": return TextScreen.Click(rest);
            case "drag": return TextScreen.Drag(rest);
            case "type": return TextScreen.Type(rest);
            case "key": return TextScreen.Key(rest);
            case "wait": return Wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
            case "pause": return SetPaused(true);
            case "resume": return SetPaused(false);
            case "quit": Application.Quit(); return null;
        }
        Console.WriteLine("! unknown command: " + verb + " (show, click PATH, drag PATH DX DY, type PATH TEXT, key KEYCODE, wait SECONDS, pause, resume, quit)");
        return null;
    }

    static IEnumerator Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds) yield return null;
    }

    /// <summary>
    /// The player's window losing or regaining focus: the player stops its loop while paused.
    /// </summary>
    static IEnumerator SetPaused(bool paused)
    {
        if (paused == s_Paused) yield break;
        if (paused) PlayerLoop.SendApplicationMessage("OnApplicationFocus", false);
        s_Paused = paused;
        PlayerLoop.SendApplicationMessage("OnApplicationPause", paused);
        if (!paused) PlayerLoop.SendApplicationMessage("OnApplicationFocus", true);
    }
}
