using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part for the tests: a fresh launch, the example's scenes, frames.</summary>
static class Host
{
    /// <summary>A fresh launch of the app on a new, empty data folder; returns the folder.</summary>
    public static string Launch(string folder = null)
    {
        folder = folder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Engine.Launch(folder);
        UnityEngine.Random.InitState(7);
        SaveLoadController.savedLevels = new List<Level>();
        return folder;
    }

    /// <summary>Launches the game as the example does, from the launch scene to the title.</summary>
    public static void Boot(string folder = null)
    {
        Launch(folder);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Run(1f);
    }

    /// <summary>Runs frames of 0.02 s for the given game time.</summary>
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f; t += 0.02f) Engine.Frame(0.02f);
    }

    /// <summary>Loads a scene built by the test, and runs one frame so its scripts start.</summary>
    public static void Scene(Action build)
    {
        string name = "Test " + Guid.NewGuid();
        Engine.AddScene(name, build);
        SceneManager.LoadScene(name);
        Engine.Frame();
        Engine.Frame();
    }

    public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
