using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one process-wide engine, as the real one is: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scenes and device lines, as the program joins them.</summary>
static class Play
{
    static bool registered;

    /// <summary>A fresh save, lower case and the mouse; the scene loaded and started.</summary>
    public static void Load(string scene, params string[] words)
    {
        if (!registered) Scenes.Register();
        registered = true;
        PlayerPrefs.DeleteAll();
        Word.CurrentCase = Word.CaseLower;
        if (words.Length > 0) Word.words = words.ToList();
        Application.platform = RuntimePlatform.WindowsEditor;
        Host.Mouse(Vector2.zero, false);
        Host.Touches();
        SceneManager.LoadScene(scene);
        Host.Run(0.1f);
    }

    public static void Device(params string[] lines)
    {
        foreach (string line in lines) Program.Device(line);
    }

    public static GameObject Object(string name) => Host.Scene().First(g => g.name == name);
    public static T Get<T>(string name) => Object(name).GetComponent<T>();
    public static T Find<T>() where T : Component => Host.Scene().Select(g => g.GetComponent<T>()).First(c => c != null);

    /// <summary>Traces a letter of the word on screen through its points, stroke by stroke, in order.</summary>
    public static void Trace(string letter)
    {
        var lines = new List<string> { "press 5 5" };
        string key = Word.IsLower ? letter.ToLower() : letter.ToUpper();
        foreach (StrokePoints stroke in Letter.LetterStrokes[Word.CurrentCase][key])
        {
            lines.Add("move 5 5");
            lines.AddRange(stroke.Select(p => "move Word/" + letter + "/Point" + p));
        }
        lines.Add("release");
        Device(lines.ToArray());
    }
}
