using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The stand-in is one world: each test opens its scene from the example's build settings and runs
/// its frames; what the speakers play is kept.
/// </summary>
public static class Play {
    public static StringWriter speakers;

    public static void Load(int buildIndex) {
        Scenes.Register();
        speakers = new StringWriter();
        Console.SetOut(speakers);
        SceneManager.LoadScene(buildIndex);
    }

    public static T Find<T>(string name) {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static int Played(string clip) {
        return Regex.Matches(speakers.ToString(), "Sound: " + clip).Count;
    }

    public static void Frames(int count) {
        for (int i = 0; i < count; i++) {
            Engine.Step();
        }
    }

    public static bool Until(Func<bool> done, float seconds) {
        for (float t = 0; t < seconds && !done(); t += Engine.step) {
            Engine.Step();
        }
        return done();
    }
}
