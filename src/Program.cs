using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: loads scene 0 as the Unity player does and plays from standard input, one command a
/// line, printing the open windows after the start and after each command (see README.md).
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        Console.Write(Screen());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Command(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    public static void Start()
    {
        Player.Reset();
        SceneManager.scenes = new Action[] { Scenes.BuildStart, Scenes.BuildGame };
        SceneManager.LoadScene(0);
        // The first frame loads scene 0, whose sign-in asks for scene 1; the second loads it.
        Player.Frame();
        Player.Frame();
    }

    /// <summary>
    /// Runs one command and the frame after it, and returns the screen.
    /// </summary>
    public static string Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "press":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
                Input.pointerDown = true;
                break;
            case "release":
                Input.pointerDown = false;
                break;
            case "wait":
                for (int i = int.Parse(words[1]); i > 0; i--)
                    Player.Frame();
                break;
            default:
                // A button press: the k-th active component of the type, as a Unity Button calls its target.
                var name = words[0].Split('#');
                var target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => c.GetType().Name == name[0])
                    .ElementAt(name.Length > 1 ? int.Parse(name[1]) : 0);
                target.GetType().GetMethod(words[1]).Invoke(target, words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
                break;
        }
        Player.Frame();
        return Screen();
    }

    /// <summary>
    /// Each open window by its type name, with the texts of the active Text objects under it.
    /// </summary>
    public static string Screen()
    {
        return string.Concat(UnityEngine.Object.FindObjectsOfType<WindowPopup>().Where(w => w.IsOpen())
            .Select(w => w.GetType().Name + ": " + string.Join(" | ", w.GetComponentsInChildren<Text>(false).Select(t => t.text)) + "\n"));
    }
}
