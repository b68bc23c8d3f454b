/*
 * Base for every scene test: xUnit builds a new instance per test, and the constructor gives each
 * one a fresh temporary prefs file. It also resets the static time, audio, quit, log and trigger
 * state, then registers the scenes. Load seeds prefs before loading, so the scene's start-up reads
 * them. Parallel runs are disabled because this state is static.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh on its own PlayerPrefs file, in the example's scenes.</summary>
public abstract class SceneTest
{
    /// <summary>
    /// Receives every line passed to Engine.Log, for the Contains and Count checks.
    /// </summary>
    protected readonly List<string> Printed = new();

    protected SceneTest()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Engine.Quit = false;
        Engine.Log = Printed.Add;
        GameplayController.CompleteTriger = GameplayController.Reachedtrigger = MainUtill.PlayBuySound = false;
        Scenes.Register();
    }

    protected void Load(int scene, params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        SceneManager.LoadScene(scene);
        // One frame lets the loaded scene's start-up code run before the test inspects it.
        Engine.Frame();
    }

    protected static GameObject Find(string name) => Engine.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static bool Active(string name) => Find(name).activeSelf;
    protected static string Shown(string text) => Get<Text>(text).text;
    /// <summary>
    /// Positions within 0.01 units count as equal.
    /// </summary>
    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{actual} is not {expected}");
    protected int Count(string line) => Printed.Count(p => p == line);
}
