/*
 * Plays Unity's part: loads a scene, runs frames, takes taps and typing from standard input and
 * prints the screen. The commands are listed in ../README.md.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Launch");
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    /// <summary>
    /// Reset clears the last scene's objects, routines and queued web replies; LoadScene only marks
    /// the scene pending, and Frames(0) runs the steps that build it and start its scripts.
    /// </summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Frames(0);
    }

    public static void Command(string line)
    {
        // A double-quoted run is one word without its quotes: type "Customer Name" Acme Ltd gives
        // four words, and Type then gets "Acme Ltd".
        var words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
        if (words.Count == 0) return;
        var target = words.Count > 1 && words[0] is "type" or "click" or "show" ? Find(words[1]) : null;
        switch (words[0])
        {
            case "type": Engine.Run(() => Type(target, string.Join(" ", words.Skip(2)))); break;
            case "click": Engine.Run(() => Click(target, words[2], words.Skip(3).FirstOrDefault())); break;
            // Only one word is kept, so a label with spaces needs quotes; a GUI.Button with that
            // label returns true once in the frames that follow.
            case "press": Engine.Pressed = words[1]; break;
            case "allow": Engine.Granted.UnionWith(Engine.Asked); Engine.Asked.Clear(); break;
            case "frames": Frames(int.Parse(words[1])); break;
            case "show":
                // A name that Find misses leaves a null target, which is filtered out, so only
                // Find's message prints.
                var roots = words.Count > 1 ? new[] { target }.Where(o => o != null) : Engine.Objects.Where(o => o.transform.parent == null);
                foreach (var o in roots.ToList()) Show(o.transform, 0);
                foreach (var text in Engine.Gui) Console.WriteLine("GUI " + text);
                break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
        // Every command but frames runs Frames(0) afterwards, so its effects settle before the
        // next line is read.
        if (words[0] != "frames") Frames(0);
    }

    /// <summary>
    /// It steps count times, then until no web reply is queued, so a reply whose handler sends
    /// another request keeps this loop going.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step();
        while (Engine.WebWaiting > 0) Engine.Step();
        // 120 steps are two seconds at 1/60 s each; a request made in the first 110 of them is
        // answered 10 frames later, before this returns.
        for (int i = 0; i < 120; i++) Engine.Step();
    }

    /* NAME, or NAME#2 for the second active object of that name. */
    static GameObject Find(string name)
    {
        var parts = name.Split('#');
        var n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        var found = Engine.Objects.Where(o => o.name == parts[0] && o.activeInHierarchy).Skip(n - 1).FirstOrDefault();
        if (found == null) Console.WriteLine("no active object " + name);
        return found;
    }

    static void Type(GameObject target, string text)
    {
        // The input field is tried first so that its characterLimit applies; an object with none
        // of the three components throws, and Engine.Run prints the error.
        if (target.GetComponent<TMP_InputField>() is TMP_InputField input) input.text = text;
        else if (target.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI tmp) tmp.text = text;
        else target.GetComponent<Text>().text = text;
    }

    static void Click(GameObject target, string method, string arg)
    {
        foreach (var c in target.components)
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
            if (m == null) continue;
            var p = m.GetParameters();
            // Only the first parameter is filled, converted from the text with the invariant
            // culture, so "1.5" becomes 1.5 for a float parameter.
            m.Invoke(c, p.Length == 0 ? null : new[] { Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture) });
            return;
        }
        Console.WriteLine("no method " + method + " on " + target.name);
    }

    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        // The line is the name, then each non-empty component description, indented two spaces per
        // level, as in "  Centre at (540, 960, 0)".
        var parts = t.gameObject.components.Select(c => c.Show()).Where(s => !string.IsNullOrEmpty(s)).Prepend(t.name);
        Console.WriteLine(new string(' ', depth * 2) + string.Join(" ", parts));
        foreach (var child in t.children) Show(child, depth + 1);
    }
}
