using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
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

    static List<(FieldInfo, object)> firstValues;

    /// <summary>
    /// A start is a new launch: the game's static fields start as in a new process (the values
    /// they had before the first start), and the host points the game's servers where it pointed
    /// them before.
    /// </summary>
    static void NewLaunch()
    {
        string server = APPCONSTANTS.SERVER_URL;
        if (firstValues == null)
        {
            firstValues = new List<(FieldInfo, object)>();
            foreach (Type type in typeof(SplashScript).Assembly.GetTypes())
            {
                if (type.ContainsGenericParameters) continue;
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) firstValues.Add((f, f.GetValue(null)));
            }
        }
        foreach ((FieldInfo f, object value) in firstValues) f.SetValue(null, Fresh(value));
        StaticFileServer.PointGameAt(server);
    }

    static object Fresh(object value)
    {
        if (value is Array array) return array.Clone();
        if (value is ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
        return value;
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
