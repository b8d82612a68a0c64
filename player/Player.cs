// The start: does the host's part of Unity. It loads a scene, then reads commands from standard input:
//   tap NAME[#K] METHOD [ARG]   calls METHOD on the K-th active object NAME, as a Button's OnClick entry does
//   wait SECONDS                runs frames of 1/30 s of game time
//   show                        prints each active Text as NAME: text
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Splash");
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Starts the game afresh at the scene and runs its first frame.</summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "tap" when words.Length >= 3: Tap(words[1], words[2], words.Length > 3 ? words[3] : null); break;
            case "wait" when words.Length == 2: Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "show": Console.WriteLine(Show()); break;
            default: Console.WriteLine("Unknown command: " + line); break;
        }
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) Engine.Frame();
    }

    public static string Show() => string.Join("\n", Engine.ActiveObjects()
        .SelectMany(g => g.GetComponents<Text>()).Select(t => t.name + ": " + t.text.Replace("\n", "\\n")));

    /// <summary>The K-th active object of that name, in hierarchy order, given as NAME or NAME#K.</summary>
    public static GameObject Find(string nameAndIndex)
    {
        string[] parts = nameAndIndex.Split('#');
        int k = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        return Engine.ActiveObjects().Where(g => g.name == parts[0]).ElementAtOrDefault(k);
    }

    static void Tap(string target, string methodName, string arg)
    {
        var g = Find(target);
        if (g == null) { Console.WriteLine("No active object " + target); return; }
        foreach (var component in g.GetComponents<Component>())
        {
            var method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            if (method == null) continue;
            var p = method.GetParameters().FirstOrDefault();
            try { method.Invoke(component, p == null ? null : new[] { Convert(arg, p) }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return;
        }
        Console.WriteLine("No method " + methodName + " on " + target);
    }

    static object Convert(string arg, ParameterInfo p)
    {
        Type t = p.ParameterType;
        if (arg == null) return p.HasDefaultValue ? p.DefaultValue : null;
        if (t == typeof(GameObject)) return Find(arg);
        if (typeof(Component).IsAssignableFrom(t)) return Find(arg)?.GetComponents<Component>().FirstOrDefault(t.IsInstanceOfType);
        if (t.IsEnum) return Enum.Parse(t, arg);
        return System.Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
    }
}
