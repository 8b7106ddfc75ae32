// The host example: it plays Unity's part. It sets the data folder (GAME_DATA, default ./data),
// loads the first scene (Splash), runs frames and reads commands, one a line, from a file named
// on the command line or from standard input:
//   call <Component> <Method> [arg]   a button press      tap <object>   OnMouseDown on it
//   wait <seconds>                    run frames          key <KeyCode>  press a key
//   show [object]                     the scene's active objects         quit
// After each command it prints what changed on screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Environment.GetEnvironmentVariable("GAME_DATA") ?? "data";
        Console.WriteLine("Data folder: " + Path.GetFullPath(data));
        typeof(SplashScript).Assembly.GetTypes();
        Engine.Start(data, "Splash");
        Dictionary<string, string> before = Snapshot();
        Console.WriteLine("Scene: " + Engine.SceneName);
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            string scene = Engine.SceneName;
            try
            {
                switch (words[0])
                {
                    case "wait": Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "call":
                        MonoBehaviour target = Engine.FindBehaviour(words[1]) ?? throw new ArgumentException("No " + words[1] + " in the scene");
                        Engine.Call(target, words[2], words.Length > 3 ? words[3] : null);
                        Engine.Frame(0.02f);
                        break;
                    case "tap":
                        Engine.Tap(Engine.Find(string.Join(" ", words.Skip(1))) ?? throw new ArgumentException("No object " + words[1]));
                        Engine.Frame(0.02f);
                        break;
                    case "key":
                        Input.Press(Enum.Parse<KeyCode>(words[1]));
                        Engine.Frame(0.02f);
                        Engine.Frame(0.02f);
                        break;
                    case "show": Show(words.Length > 1 ? string.Join(" ", words.Skip(1)) : null); continue;
                    case "quit": return 0;
                    default: Console.WriteLine("Unknown command: " + words[0]); continue;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("! " + e.Message);
            }
            if (Engine.SceneName != scene) Console.WriteLine("Scene: " + Engine.SceneName);
            Dictionary<string, string> after = Snapshot();
            foreach (KeyValuePair<string, string> kv in after)
                if (!before.TryGetValue(kv.Key, out string old) || old != kv.Value) Console.WriteLine("  + " + kv.Key + kv.Value);
            foreach (string gone in before.Keys.Where(k => !after.ContainsKey(k)))
                Console.WriteLine("  - " + gone);
            before = after;
        }
        return 0;
    }

    static void Show(string name)
    {
        Console.WriteLine("Scene: " + Engine.SceneName);
        foreach (KeyValuePair<string, string> kv in Snapshot())
            if (name == null || kv.Key == name || kv.Key.EndsWith("/" + name) || kv.Key.Contains("/" + name + "/") || kv.Key.StartsWith(name + "/"))
                Console.WriteLine("  " + kv.Key + kv.Value);
    }

    /// <summary>The active objects with their texts and fill amounts; placeholders only when they show a text.</summary>
    static Dictionary<string, string> Snapshot()
    {
        Dictionary<string, string> listed = new Dictionary<string, string>();
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy) continue;
            string details = "";
            foreach (Component c in Engine.ComponentsOf(go))
            {
                if (c is Text text && !string.IsNullOrEmpty(text.text)) details += " \"" + text.text + "\"";
                if (c is Image image && image.fillAmount < 1f) details += " fill " + image.fillAmount.ToString("0.00");
                if (c is Image shown && !shown.enabled) details += " (image off)";
                if (c is Slider slider) details += " value " + slider.value.ToString("0.00");
            }
            if (Engine.IsPlaceholder(go) && details == "") continue;
            string key = Engine.PathOf(go);
            while (listed.ContainsKey(key)) key += "'";
            listed[key] = details;
        }
        return listed;
    }
}
