using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

    /// <summary>A tap on the named object, then a frame.</summary>
    public static void Tap(string name)
    {
        Engine.Tap(Engine.Find(name));
        Engine.Frame(0.02f);
    }

    /// <summary>Runs frames until the condition holds; fails once the seconds have passed.</summary>
    public static void WaitFor(Func<bool> condition, float seconds = 60f)
    {
        for (float t = 0; !condition(); t += 0.02f)
        {
            Assert.True(t < seconds, "waited " + seconds + " s in vain");
            Engine.Frame(0.02f);
        }
    }

    public static HolderInfo Holder(string name) { return Engine.Find(name).GetComponent<HolderInfo>(); }

    public static string TextOf(string name) { return Engine.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

    /// <summary>A seated customer who still wants the order (its bubble's text).</summary>
    public static CustomerController Wanting(string order)
    {
        return CommonManager.Instance.CurrentlyAvailableCustomers.FirstOrDefault(c => c.isOnSeat && !c.isLeaving
            && c.orderItem.Any(o => o.GetComponent<UnityEngine.UI.Text>().text == order));
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
        Directory.Delete(DataFolder, true);
    }
}
