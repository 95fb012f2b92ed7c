/*
 * Drives the scenes from standard input. Main registers the build list, loads index 0, and then
 * reads lines until input ends, splitting each on spaces and passing the words to Run. Run matches
 * the first word against its commands, each guarded by word counts and parsed numbers, and returns
 * false for anything else so Main can report it. Show prints one summary line per active object
 * from whatever Text, Light, Animator, SkinnedMeshRenderer and LineRenderer it carries.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: opens build index 0, then runs frames and takes typed input, one command a line.
/// </summary>
public static class Program {

    public static void Main() {
        // Register must come first, because LoadScene looks the index up in
        // SceneManager.buildScenes.
        Scenes.Register();
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null) {
            // RemoveEmptyEntries drops repeated spaces, so a blank or all-space line gives no
            // words and is skipped without a message.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0 && !Run(words)) {
                Console.WriteLine("Unknown command: " + line);
            }
        }
    }

    static bool Run(string[] words) {
        float x = 0, y = 0;
        // numbers is true when the second word parses as an invariant-culture float and, if there
        // is a third word, that parses too; words after the third are never checked. For "click
        // 400 300", x is 400 and y is 300; for "wait abc", numbers is false and the line is
        // reported unknown.
        bool numbers = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && (words.Length < 3 || float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y));
        switch (words[0]) {
            case "wait" when numbers:
                // Engine.Run rounds the seconds to whole 0.02 s frames, so "wait 1" runs floor(50
                // + 0.5) = 50 frames and "wait 0.005" runs none.
                Engine.Run(x);
                return true;
            case "press" when words.Length == 2:
                Input.PressButton(words[1]);
                return true;
            case "click" when numbers && words.Length == 3:
                Input.Click(x, y);
                return true;
            // The cast truncates, so "load 2.7" opens index 2; negative values and values at or
            // past the list's count fall through as unknown.
            case "load" when numbers && x >= 0 && x < SceneManager.buildScenes.Count:
                SceneManager.LoadScene((int)x);
                return true;
            case "button" when words.Length > 2:
                // Every word between the command and the last word forms the object's name, and
                // the last word is the message, so "button Menu Controller Open" looks up "Menu
                // Controller" and sends it "Open".
                string name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
                GameObject target = GameObject.Find(name);
                // A name with no match still counts as a known command, so only this note is
                // printed, not "Unknown command".
                if (target == null) {
                    Console.WriteLine("No active object named " + name);
                } else {
                    target.SendMessage(words[words.Length - 1]);
                }
                return true;
            case "show" when words.Length == 1:
                Show();
                return true;
        }
        return false;
    }

    /// <summary>
    /// One line per active object: its position and what its text, lights, animator and renderers show.
    /// </summary>
    static void Show() {
        // The time is formatted with invariant culture and two decimals, so the output does not
        // change with the machine's locale.
        Console.WriteLine("-- " + SceneManager.GetActiveScene().name + " at " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " s");
        // Engine.Objects holds children as well as roots, so this filter also drops objects that
        // sit under an inactive parent, such as the prefab templates.
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy)) {
            string shown = go.name + " " + go.transform.position;
            Text text = go.GetComponent<Text>();
            Light light = go.GetComponent<Light>();
            Animator animator = go.GetComponent<Animator>();
            SkinnedMeshRenderer skin = go.GetComponent<SkinnedMeshRenderer>();
            LineRenderer line = go.GetComponent<LineRenderer>();
            if (text != null) {
                shown += " text \"" + text.text + "\"";
            }
            if (light != null) {
                shown += " light " + (light.enabled ? "on " : "off ") + light.color + " intensity " + light.intensity.ToString("F2", CultureInfo.InvariantCulture);
            }
            if (animator != null) {
                shown += " animator " + animator.state + " [" + string.Join(", ", animator.parameters.Select(p => p.Key + "=" + p.Value)) + "]";
            }
            if (skin != null) {
                shown += " mesh " + (skin.enabled ? "shown" : "hidden");
            }
            if (line != null) {
                shown += " line " + string.Join(" to ", line.positions);
            }
            Console.WriteLine(shown);
        }
    }
}
