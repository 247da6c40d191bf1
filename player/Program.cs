/*
 * Drives the game from standard input: it points saved progress at a file, registers the
 * code-built scenes and loads the first. It then makes one Host call per command until input ends,
 * "quit" is read or the application asks to quit.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads "start", then reads one command a line: click NAME, drag NAME TARGET, wait SECONDS,
/// key KEYCODE, show, quit. Saved progress goes to playerprefs.json in the working folder.
/// </summary>
public static class Program
{
    const string Usage = "Commands: click NAME, drag NAME TARGET, wait SECONDS, key KEYCODE, show, quit";

    public static void Main()
    {
        PlayerPrefs.path = Path.Combine(Environment.CurrentDirectory, "playerprefs.json");
        // Register must come before LoadScene, because it is what puts the builder for "start" in
        // place.
        Scenes.Register();
        SceneManager.LoadScene("start");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so runs of spaces count as one and a blank line gives no
            // words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + string.Join(" ", words));
            try
            {
                switch (words[0])
                {
                    case "click":
                        // The rest of the line is joined back together, so a name or label with
                        // spaces still matches; "click" on its own passes an empty string.
                        Host.Click(string.Join(" ", words, 1, words.Length - 1));
                        break;
                    case "drag":
                        // A missing target throws IndexOutOfRangeException, which the filter below
                        // turns into the usage line.
                        Host.Drag(words[1], words[2]);
                        break;
                    case "wait":
                        // The invariant culture reads "0.5" the same on every machine, whatever
                        // its locale.
                        Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "key":
                        Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                        // One frame is stepped after the press, so scripts get a chance to see it
                        // before the next command.
                        Engine.Frame(Host.FrameTime);
                        break;
                    case "show":
                        Host.Show();
                        break;
                    case "quit":
                        return;
                    default:
                        Console.WriteLine(Usage);
                        break;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                // Only bad numbers, unknown key names and missing arguments print the usage; any
                // other exception leaves Main.
                Console.WriteLine(Usage);
            }
        }
    }
}
