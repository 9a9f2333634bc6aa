using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host example: builds the scene, runs the frame loop so that the engine calls GameManager.Start,
/// then plays the input and screen. Each input line is either a number of seconds to wait, or an
/// active object's name, a handler on it and an optional argument, e.g. `Window_Start(Clone) Btn_Next`.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Scene.Build();
        Engine.Step();
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) { continue; }
            Console.WriteLine("> " + line);
            float seconds;
            if (float.TryParse(line, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) { Engine.Advance(seconds); }
            else { Handle(line.Split(new[] { ' ' }, 3)); Engine.Advance(0.1f); }
            Show();
        }
        return 0;
    }

    static void Handle(string[] words)
    {
        GameObject go = GameObject.Find(words[0]);
        MethodInfo method = null;
        Component target = go == null ? null : go.GetComponents<Component>().FirstOrDefault(c => (method = c.GetType().GetMethod(words.Length > 1 ? words[1] : "")) != null);
        if (target == null) { Console.WriteLine("No active object " + words[0] + " with that handler"); return; }
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = parameters.Length == 0 ? null : new[] { Convert.ChangeType(words.Length > 2 ? words[2] : "", parameters[0].ParameterType) };
        method.Invoke(target, args);
    }

    /// <summary>The texts now shown: every non-empty Text on an active object, by object name.</summary>
    static void Show()
    {
        foreach (Text text in Engine.Active<Text>().Where(t => t.text.Length > 0 && t.color.a > 0))
        {
            Console.WriteLine("  [" + text.gameObject.name + "] " + text.text.Replace("\n", " / "));
        }
    }
}
