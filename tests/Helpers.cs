/*
 * Shared helpers for the game tests: a fresh engine per test, a loop stepped at 30 frames per
 * second, lookups of objects and panels, the saved user data and captured console output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh engine with no saved data, and loads scenes through the example's builders.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerLoop.Reset();
        PlayerPrefs.DeleteAll();
        SceneManager.sceneBuilder = Scenes.Build;
    }

    protected static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        // 90 frames, so scene loads and opening tweens finish before the test acts.
        Seconds(3);
    }

    /// <summary>
    /// Rounds to whole frames: 2.1 s gives 63 frames, 0.5 s gives 15.
    /// </summary>
    protected static void Seconds(float s) => PlayerLoop.Step((int)Math.Round(s * 30));
    protected static T One<T>(int n = 0) where T : Object => Object.FindObjectsOfType<T>()[n];
    protected static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Throws if no tween has that name.
    /// </summary>
    protected static bool Shown(string panel) => Object.FindObjectsOfType<UITween>().First(t => t.tweenName == panel).isShow;
    protected static GameDataEditor.GDEUserDataData User => Main.Sington().GetUserData();

    protected static string Logged(Action act)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // The finally block restores the console even when act throws, so later tests still print
        // normally.
        try { act(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }
}
