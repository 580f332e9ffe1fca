// The host's part: what Unity does for this game. It registers the scenes and prefabs built in
// code, loads the first scene and runs frames.
// Usage: dotnet run --project example [scene, default Menu] [seconds, default 10]
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        string scene = args.Length > 0 ? args[0] : "Menu";
        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 10f;
        Engine.Load(scene);
        Engine.Run(seconds);
        Console.WriteLine("Ran " + Application.loadedLevelName + " for " + Time.time.ToString("F1", CultureInfo.InvariantCulture)
            + " s (" + Time.frameCount + " frames), " + Engine.Exceptions.Count + " exceptions");
        return Engine.Exceptions.Count == 0 ? 0 : 1;
    }
}
