// Drives the game as the example does: its scenes, its commands, frames; each launch from the
// game's first-launch state on its own data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>A first launch: statics as at process start, an empty data folder, the given level.</summary>
    public static void Launch(int level = 0, Action before = null)
    {
        Fresh();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "beach-tests", Guid.NewGuid().ToString());
        scr_Perm.i_level = level;
        before?.Invoke();
        Program.Start();
    }

    /// <summary>A new process on the same data folder.</summary>
    public static void Restart()
    {
        Fresh();
        Program.Start();
    }

    /// <summary>The game's statics as the process started, taken before any game code ran.</summary>
    static readonly Dictionary<FieldInfo, object> initial = typeof(scr_Game).Assembly.GetTypes()
        .Where(t => !t.Name.Contains('<'))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => Copy(f.GetValue(null)));

    static object Copy(object v) => v is Array a ? a.Clone() : v is IList ? Activator.CreateInstance(v.GetType(), v) : v;

    static void Fresh()
    {
        Engine.Reset();
        foreach (var field in initial) field.Key.SetValue(null, Copy(field.Value));
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    /// <summary>What the game logs while the commands run.</summary>
    public static string Log(params string[] lines)
    {
        TextWriter old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { Run(lines); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }

    public static GameObject Find(string name) => Commands.Find(name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    /// <summary>Active objects of that name.</summary>
    public static int Count(string name) => Engine.Roots.Sum(r => r.GetComponentsInChildren<Transform>().Count(t => t.gameObject.activeInHierarchy && t.name.Replace("(Clone)", "") == name));
    public static bool Shown(string name) => Find(name) is GameObject g && g.activeInHierarchy;

    /// <summary>The first ball of a stage's group (6, 8, 10, 12 and 14 balls).</summary>
    public static int FirstBall(int stage) => Enumerable.Range(0, stage).Sum(i => 6 + 2 * i);

    /// <summary>Stops at the stage's cup, drops the first balls in and waits for the verdict and the bridge.</summary>
    public static void Stage(int stage, int balls, int frames = 120)
    {
        Run("enter Player Stop#" + stage);
        for (int b = 0; b < balls; b++) Run($"enter Cup#{stage} Ball#{FirstBall(stage) + b}");
        Run("frames " + frames);
    }
}
