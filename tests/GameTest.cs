using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh at the title, with the shipped save in a folder of its own,
/// and reads what the stand-in printed.</summary>
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        Host.Start(Path.Combine(Path.GetTempPath(), "arena-tests", Guid.NewGuid().ToString()), 1);
        Run(0.1f);
    }

    protected static void Run(float seconds) => Host.RunUntil(Time.time + seconds);

    protected static void Do(params string[] command) => Host.Execute(command);

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>Loads the scene as a button's switching panel does, and runs its first frames.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Run(0.1f);
    }

    /// <summary>Runs frame by frame until the condition holds, for at most the given seconds.</summary>
    protected static bool Until(Func<bool> condition, float seconds = 30)
    {
        float end = Time.time + seconds;
        while (!condition() && Time.time < end) Run(1 / 60f);
        return condition();
    }

    protected static GameObject[] Named(string name) => Engine.SceneObjects.Where(o => o.name == name).ToArray();

    /// <summary>Changes the save as an earlier session would have left it.</summary>
    protected static void ChangeSave(Action<SaveData, SaveManager> change)
    {
        SaveManager manager = new SaveManager();
        SaveData data = manager.Load();
        change(data, manager);
        manager.Save(data);
    }

    protected string[] Printed(string what) => log.ToString().Split('\n').Where(l => l.Contains(what)).ToArray();

    protected static SaveData Saved() => new SaveManager().Load();
}
