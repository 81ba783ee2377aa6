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

    protected string[] Printed(string what) => log.ToString().Split('\n').Where(l => l.Contains(what)).ToArray();

    protected static SaveData Saved() => new SaveManager().Load();
}
