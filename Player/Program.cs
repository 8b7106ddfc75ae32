// The host example: it plays Unity's part. It sets the data folder (GAME_DATA, default ./data),
// loads the first scene (Splash), runs frames and reads commands, one a line, from a file named
// on the command line or from standard input:
//   call <Component> <Method> [arg]   a button press      tap <object>   OnMouseDown on it
//   wait <seconds>                    run frames          key <KeyCode>  press a key
//   show [object]                     the scene's active objects         quit
//   set <object> <value>              types into an input field, moves a slider, picks a dropdown option
// After each command it prints what changed on screen. The game's servers are GAME_SERVER, or else
// a stand-in that serves stubs/server on 127.0.0.1 while the player runs.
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
        string server = Environment.GetEnvironmentVariable("GAME_SERVER");
        using StaticFileServer standIn = server == null ? new StaticFileServer() : null;
        StaticFileServer.PointGameAt(server ?? standIn.Address);
        Console.WriteLine("Server: " + (server ?? standIn.Address + " (stand-in serving stubs/server)"));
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
                        if (words[2] == "SetActive" && Engine.FindBehaviour(words[1]) == null && Engine.Find(words[1]) != null)
                            Engine.Find(words[1]).SetActive(bool.Parse(words[3]));
                        else if (Target(words[1]) is TorlaRa.IinAppPurchaseEvents && typeof(TorlaRa.IinAppPurchaseEvents).GetMethod(words[2]) != null)
                            throw new ArgumentException("Can't call " + words[2] + ": the store calls it when a purchase is paid, no button does");
                        else Engine.Call(Target(words[1]), words[2], words.Length > 3 ? words[3] : null);
                        Engine.Frame(0.02f);
                        break;
                    case "set":
                        Set(Engine.Find(words[1]) ?? throw new ArgumentException("No object " + words[1]), string.Join(" ", words.Skip(2)));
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
            Dictionary<string, string> after = Snapshot();
            if (Engine.SceneName != scene)
            {
                Console.WriteLine("Scene: " + Engine.SceneName + " (" + after.Count + " objects shown; show lists them)");
                before = after;
                continue;
            }
            foreach (KeyValuePair<string, string> kv in after)
                if (!before.TryGetValue(kv.Key, out string old) || old != kv.Value) Console.WriteLine("  + " + kv.Key + kv.Value);
            foreach (string gone in before.Keys.Where(k => !after.ContainsKey(k)))
                Console.WriteLine("  - " + gone);
            before = after;
        }
        return 0;
    }

    /// <summary>A component by its type's name, or the one on a named object: object/Component.</summary>
    static MonoBehaviour Target(string name)
    {
        int slash = name.LastIndexOf('/');
        MonoBehaviour found = slash < 0 ? Engine.FindBehaviour(name)
            : Engine.ComponentsOf(Engine.Find(name.Substring(0, slash)) ?? throw new ArgumentException("No object " + name.Substring(0, slash)))
                .OfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == name.Substring(slash + 1));
        return found ?? throw new ArgumentException("No " + name + " in the scene");
    }

    /// <summary>The player's input on a control: an input field's text, a slider's value, a dropdown's option (by its text).</summary>
    static void Set(GameObject go, string value)
    {
        if (go.GetComponent<InputField>() is InputField field) field.text = value;
        else if (go.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        else if (go.GetComponent<Dropdown>() is Dropdown dropdown && dropdown.options.Any(o => o.text == value))
            dropdown.value = dropdown.options.FindIndex(o => o.text == value);
        else throw new ArgumentException("Can't set " + go.name + " to " + value);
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
                if (c is Button button && !button.interactable) details += " (button off)";
                if (c is InputField field) details += " input \"" + field.text + "\"";
                if (c is Dropdown dropdown && dropdown.options.Count > 0)
                    details += " \"" + dropdown.options[dropdown.value].text + "\" of " + string.Join(", ", dropdown.options.Select(o => o.text));
                if (c is AudioSource audio && !Engine.IsPlaceholder(go)) details += " volume " + audio.volume.ToString("0.00") + (audio.isPlaying ? " playing" : "");
            }
            if (Engine.IsPlaceholder(go) && details == "") continue;
            string key = Engine.PathOf(go);
            while (listed.ContainsKey(key)) key += "'";
            listed[key] = details;
        }
        return listed;
    }
}
