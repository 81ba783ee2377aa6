// The host's part, as the example does it: it starts the game at the title scene, runs frames at 60 a
// second and plays typed input (`SECONDS COMMAND ARGS...`, one a line) into the stand-in engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps input state between calls: Execute presses the mouse buttons, and RunUntil, which steps
/// the frames, lets go of the buttons that a click pressed.
/// </summary>
public static class Host
{
    /// <summary>
    /// A button word's index here is the button number passed to Input.SetMouseButton, so "right"
    /// is 1; any other word gives -1 from Array.IndexOf.
    /// </summary>
    static readonly string[] buttons = { "left", "right", "middle" };
    /// <summary>
    /// Buttons pressed by a click command; they stay held until RunUntil has stepped one frame.
    /// </summary>
    static readonly List<int> releaseNext = new List<int>();

    /// <summary>Starts the game afresh: the shipped save is in dataPath, and the game saves to persistentDataPath.</summary>
    public static void Start(string persistentDataPath, int seed)
    {
        Directory.CreateDirectory(persistentDataPath);
        Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
        Application.persistentDataPath = persistentDataPath;
        // Reset comes before the seed and the scene list so that nothing from an earlier run is
        // left and the clock starts at zero.
        Engine.Reset();
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        // This only records the scene to load; it is built on the first Engine.Step, so a script
        // line at second 0 runs before the title scene has any objects.
        SceneManager.LoadScene("TitleScene");
    }

    public static void RunUntil(float seconds)
    {
        // Time.time is frame/60, so RunUntil(1.5) stops after frame 90; the small margin keeps a
        // quotient that lands just under the target from costing one more frame. A target already
        // passed steps nothing.
        while (Time.time < seconds - 0.0001f)
        {
            Engine.Step();
            // The release comes after the step, so a click's press is seen as down in one frame
            // and its release as up in the next.
            foreach (int button in releaseNext) Input.SetMouseButton(button, false);
            releaseNext.Clear();
        }
    }

    /// <summary>Plays an input script: each line's command runs once the run reaches its second.</summary>
    public static void Play(IEnumerable<string> lines)
    {
        foreach (string raw in lines)
        {
            // Text after '#' is dropped, and a null separator splits on any run of white space, so
            // "1.5  click StartButton # go" gives three words.
            string[] words = raw.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2) { if (words.Length == 1) Console.WriteLine($"unknown command: {raw.Trim()}"); continue; }
            // Times count from the start of the run, not from the previous line; a time already
            // passed runs the command at once.
            float at = Number(words[0]);
            RunUntil(at);
            if (words[1] == "wait") RunUntil(at + Number(words[2]));
            else Execute(words.Skip(1).ToArray());
        }
    }

    public static void Execute(params string[] command)
    {
        bool valued = command[0] == "slider" || command[0] == "scrollbar";
        // The name is every word after the command, joined by single spaces so "Main Camera"
        // matches; for slider and scrollbar the last word is the value, so "slider BGMSlider 0.5"
        // gives the name BGMSlider.
        string name = string.Join(" ", command.Skip(1).Take(command.Length - (valued ? 2 : 1)));
        int button = Array.IndexOf(buttons, name);
        // The first object with that name in creation order, inactive or not; the click, enter and
        // exit cases check activeInHierarchy themselves.
        GameObject target = Engine.SceneObjects.FirstOrDefault(o => o.name == name);
        Wiring wiring = target?.GetComponent<Wiring>();
        // Case order decides ambiguous words: "click left" presses the mouse button before any
        // object named left is tried, and "show scene" comes before an object named scene.
        switch (command[0])
        {
            case "mouse":
                Input.mousePosition = new Vector3(Number(command[1]), Number(command[2]), 0);
                return;
            case "press" when button >= 0:
                Input.SetMouseButton(button, true);
                return;
            case "release" when button >= 0:
                Input.SetMouseButton(button, false);
                return;
            case "click" when button >= 0:
                Input.SetMouseButton(button, true);
                releaseNext.Add(button);
                return;
            case "key" when Enum.TryParse(name, out KeyCode key):
                Input.PressKey(key);
                return;
            case "show" when name == "scene":
                Console.WriteLine($"{Time.time:F2} show scene {Application.loadedLevelName}");
                return;
            case "show" when target != null:
                Show(target);
                return;
            case "slider" when target?.GetComponent<Slider>() != null:
                target.GetComponent<Slider>().value = Number(command[^1]);
                wiring?.change?.Invoke();
                return;
            case "scrollbar" when target?.GetComponent<Scrollbar>() != null:
                target.GetComponent<Scrollbar>().value = Number(command[^1]);
                wiring?.change?.Invoke();
                return;
            case "click" when wiring?.click != null && target.activeInHierarchy:
                wiring.click();
                return;
            case "enter" when wiring?.enter != null && target.activeInHierarchy:
                wiring.enter();
                return;
            case "exit" when wiring?.exit != null && target.activeInHierarchy:
                wiring.exit();
                return;
        }
        // A known command whose target or guard failed is told apart from a command word that is
        // not known at all.
        string what = new[] { "mouse", "press", "release", "click", "key", "show", "slider", "scrollbar", "enter", "exit" }.Contains(command[0])
            ? $"no {name} for {command[0]} in {Application.loadedLevelName}" : $"unknown command: {string.Join(" ", command)}";
        Console.WriteLine($"{Time.time:F2} {what}");
    }

    /// <summary>The object's place, then one line a component: its public fields and the stand-in's state.</summary>
    static void Show(GameObject target)
    {
        Transform t = target.transform;
        Console.WriteLine($"{Time.time:F2} show {target.name} active {target.activeInHierarchy} position {t.position} rotation {t.rotation} scale {t.localScale}");
        foreach (Component c in target.GetComponents<Component>())
        {
            if (c.GetType() == typeof(Transform)) continue;
            IEnumerable<string> fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => !typeof(Delegate).IsAssignableFrom(f.FieldType))
                .Select(f => $"{f.Name}={Format(f.GetValue(c))}");
            if (c.GetType().Assembly == typeof(Engine).Assembly)
                fields = fields.Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(p => p.GetIndexParameters().Length == 0 && p.Name != "position" && p.Name != "parent")
                    .Select(p => $"{p.Name}={Format(p.GetValue(c))}"));
            Console.WriteLine($"  {c.GetType().Name}: {string.Join(" ", fields)}");
        }
    }

    /// <summary>
    /// Floats keep up to three decimals in the invariant culture, so 1/3 prints 0.333 and 0.5
    /// prints 0.5; string is matched before IEnumerable, so text is not printed as a list of
    /// characters.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "none",
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        UnityEngine.Object o => o.name,
        string s => s,
        IEnumerable items => "[" + string.Join(",", items.Cast<object>()) + "]",
        _ => value.ToString(),
    };

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale; text that is
    /// not a number throws FormatException.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
