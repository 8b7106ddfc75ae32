using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a new data folder, and keeps what it prints.</summary>
public sealed class GameRun : IDisposable
{
    public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public GameRun(string scene = "Splash")
    {
        typeof(SplashScript).Assembly.GetTypes();
        Console.SetOut(output);
        StaticFileServer.PointGameAt("http://127.0.0.1:9");
        NewLaunch();
        Engine.Start(DataFolder, scene);
    }

    public string Output { get { return output.ToString(); } }

    /// <summary>Starts the player again on the same data folder.</summary>
    public void Restart(string scene = "Splash") { NewLaunch(); Engine.Start(DataFolder, scene); }

    /// <summary>
    /// A start is a new launch: the kitchens' tutorial flags, which stay on across scenes until
    /// their tutorial ends, start off as in a new process.
    /// </summary>
    static void NewLaunch()
    {
        foreach (FieldInfo f in typeof(GamePlayTutorialController).GetFields(BindingFlags.Public | BindingFlags.Static))
            if (f.FieldType == typeof(bool)) f.SetValue(null, false);
    }

    public void Call(string component, string method, string argument = null)
    {
        Engine.Call(Engine.FindBehaviour(component), method, argument);
        Engine.Frame(0.02f);
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
        Directory.Delete(DataFolder, true);
    }
}
