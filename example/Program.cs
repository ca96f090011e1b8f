// The start: it plays the engine's part. It registers the two scenes, makes the SDK object once
// as a boot scene would, loads scene 0 and runs its first frame, then takes commands, one a line,
// from standard input until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Start()
    {
        Scenes.Register();
        new GameObject("SdkSystem").AddComponent<SdkSystem>();
        Engine.LoadScene(0);
        Engine.Frame();
    }

    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}
