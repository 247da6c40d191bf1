using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game's "main" scene and plays it the way the console player does.</summary>
static class Play
{
    // A fresh launch; seed sets the saved progress first.
    public static void Launch(Action seed = null)
    {
        Engine.Reset();
        if (seed != null) seed();
        Scenes.Register();
        SceneManager.LoadScene("main");
        Host.Wait(4);
    }

    public static void Click(params string[] names)
    {
        foreach (string name in names)
        {
            Assert.True(Host.Click(name), "no clickable " + name);
            Host.Wait(1);
        }
    }

    public static void OpenLevel(int chapter, int level)
    {
        Click("Play", "Chapter" + chapter, level.ToString());
    }

    public static void Drag(int question, string target)
    {
        Assert.True(Host.Drag("Question" + question, target));
        Host.Wait(0.5f);
    }

    public static void SolveLevel()
    {
        for (int i = 1; i <= 4; i++) Drag(i, "Answer" + i);
        Host.Wait(2);
    }

    public static GameObject Find(string name) { return Host.Find(name); }
    public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }
    public static string Text(string name) { return Get<Text>(name).text; }
    public static Sprite Sprite(string path) { return Resources.Load<Sprite>(path); }
    public static GameManager Game { get { return GameManager.Instance; } }

    public static bool Logged(string part) { return Debug.lines.Any(l => l.Contains(part)); }
    public static void NoErrors() { Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error") || l.Contains("Exception")); }

    // Saves chapter progress as the game stores it: last levels, and the first cleared levels of chapter 1.
    public static void Save(int[] lastLevel, int clearedInChapter1 = 0, int skipped = -1)
    {
        PlayerPrefs.SetString("lights_last_level", new JArray(lastLevel).ToString());
        int[] stars = new int[40];
        for (int i = 0; i < clearedInChapter1; i++) stars[i] = 2;
        if (skipped >= 0) stars[skipped] = 1;
        PlayerPrefs.SetString("lights_level_stars", new JArray { new JArray(stars) }.ToString());
    }

    public static int[] SavedStars(int chapter)
    {
        return JArray.Parse(PlayerPrefs.GetString("lights_level_stars", "[]"))[chapter].ToObject<int[]>();
    }
}
