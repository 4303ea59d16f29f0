// Stand-in for the Unity player: starts scene 0, runs the frame loop at real-time pace with input
// read from standard input (one event a line), and prints what Unity's console would show. Its
// arguments name the scripts of no scene that it hosts (Scenes.Hostable).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public sealed class Player
{
    readonly World world;
    int waitFrames;
    int releaseButton = -1;

    public Player(World world) { this.world = world; }

    /// <summary>True while a click's release or a wait still holds the next input line back.</summary>
    public bool Busy => waitFrames > 0 || releaseButton >= 0;

    /// <summary>Runs before each frame: finishes a click or counts a wait down.</summary>
    public void BeforeFrame()
    {
        if (releaseButton >= 0) { world.Input.Release(releaseButton); releaseButton = -1; }
        else if (waitFrames > 0) waitFrames--;
    }

    /// <summary>Applies one input line to the coming frame; false if it is not understood.</summary>
    public bool Apply(string line)
    {
        string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return true;
        InputState input = world.Input;
        try
        {
            switch (p[0])
            {
                case "mouse": input.MoveMouse(F(p[1]), F(p[2])); return true;
                case "down": input.Press(int.Parse(p[1])); return true;
                case "up": input.Release(int.Parse(p[1])); return true;
                case "click":
                    input.MoveMouse(F(p[1]), F(p[2]));
                    releaseButton = p.Length > 3 ? int.Parse(p[3]) : 0;
                    input.Press(releaseButton);
                    return true;
                case "key": input.TapKey(Key(p[1])); return true;
                case "hold": input.HoldKey(Key(p[1])); return true;
                case "release": input.ReleaseKey(Key(p[1])); return true;
                case "scroll": input.SetAxis("Mouse ScrollWheel", F(p[1])); return true;
                case "look": input.SetAxis("Mouse X", F(p[1])); input.SetAxis("Mouse Y", F(p[2])); return true;
                case "type": input.Type(line.TrimStart().Substring(4).TrimStart()); return true;
                case "wait": waitFrames = Math.Max(0, (int)Math.Round(F(p[1]) / World.FrameTime) - 1); return true;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { }
        return false;
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    static KeyCode Key(string s) => Enum.Parse<KeyCode>(s, true);

    public static int Main(string[] args)
    {
        foreach (string arg in args)
            if (Array.IndexOf(Scenes.Hostable, arg) < 0)
            {
                Console.Error.WriteLine("Unknown script " + arg + "; the player hosts " + string.Join(", ", Scenes.Hostable));
                return 2;
            }
        var world = new World();
        world.Bind();
        world.Output = line => Console.WriteLine(line);
        world.LevelLoaded = level => Console.WriteLine("Loaded level " + level);
        Scenes.Register(world, args);

        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var player = new Player(world);
        world.LoadLevelNow(0);
        var clock = Stopwatch.StartNew();
        long frame = 0;
        while (!world.QuitRequested)
        {
            if (player.Busy) player.BeforeFrame();
            else if (lines.TryTake(out string line))
            {
                if (!player.Apply(line)) Console.Error.WriteLine("Input not understood: " + line);
            }
            else if (lines.IsCompleted) break;
            world.Step();
            frame++;
            long ahead = (long)(frame * World.FrameTime * 1000) - clock.ElapsedMilliseconds;
            if (ahead > 0) Thread.Sleep((int)ahead);
        }
        world.Shutdown();
        return 0;
    }
}
