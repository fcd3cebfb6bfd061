// Plays the Unity engine's part: starts the game as the player's device would (the persistent objects, then the
// first scene, then the frames) and feeds it the player's input, read as commands from standard input:
//   load SCENE | click NAME | tap X Y | swipe X Y DX DY | wait SECONDS | show [NAME] | prefs | quit
// Screen positions are pixels of the 720 x 1280 screen, origin bottom-left. The game's log goes to standard output.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main(string[] args)
    {
        string first = args.Length > 0 ? args[0] : "Main";
        Layers.Register();
        Prefabs.Register();
        Scenes.Register();
        // The plugin's sample screen stands alone; the game's scenes need the persistent objects.
        if (first != "NotificationTest")
        {
            Engine.Build(Scenes.Persistent);
            Engine.Step();
        }
        SceneManager.LoadScene(first);
        Engine.Run(1f);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + string.Join(" ", words));
            if (words[0] == "quit")
                break;
            try
            {
                Command(words);
            }
            catch (Exception e)
            {
                // As Unity does, an exception in the game is logged and the game goes on.
                Console.WriteLine(e);
            }
        }
        // As Unity does when the application quits, the PlayerPrefs are written to disk.
        PlayerPrefs.Save();
    }

    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "load":
                SceneManager.LoadScene(words[1]);
                Engine.Step();
                break;
            case "click":
                Click(string.Join(" ", words, 1, words.Length - 1));
                break;
            case "tap":
                Engine.Tap(ParseFloat(words[1]), ParseFloat(words[2]));
                break;
            case "swipe":
                Engine.Swipe(ParseFloat(words[1]), ParseFloat(words[2]), ParseFloat(words[3]), ParseFloat(words[4]));
                break;
            case "wait":
                Engine.Run(ParseFloat(words[1]));
                break;
            case "show":
                Show(words.Length > 1 ? string.Join(" ", words, 1, words.Length - 1) : "");
                break;
            case "prefs":
                PlayerPrefs.Save();
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.prefs";
                Console.Write(File.Exists(path) ? File.ReadAllText(path) : "");
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static float ParseFloat(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // Presses the first button of that name that the player could press, as a touch on it would.
    static void Click(string name)
    {
        string why = "no object named " + name;
        foreach (GameObject go in Engine.Objects())
        {
            if (go.name != name)
                continue;
            Button b = go.GetComponent<Button>();
            if (!go.activeInHierarchy)
                why = name + " is not active";
            else if (!Drawn(go))
                why = name + " is not shown (its canvas is off)";
            else if (b == null || !b.enabled)
                why = name + " is not a button";
            else if (!b.interactable)
                why = name + " is not interactable";
            else
            {
                b.onClick.Invoke();
                Engine.Step();
                return;
            }
        }
        Console.WriteLine(why);
    }

    // Whether the canvas that holds it (if any) is on.
    static bool Drawn(GameObject go)
    {
        Canvas canvas = go.GetComponentInParent<Canvas>();
        return canvas == null || canvas.enabled;
    }

    // The screen as text: the active objects, each with its screen position, text, button state and sprite.
    static void Show(string filter)
    {
        foreach (GameObject go in Engine.Objects())
        {
            if (!go.activeInHierarchy || !go.name.Contains(filter) || !Drawn(go))
                continue;
            Text text = go.GetComponent<Text>();
            Button button = go.GetComponent<Button>();
            Image image = go.GetComponent<Image>();
            // A hidden picture alone (an unearned star) is not on the screen.
            if (image != null && !image.enabled && text == null && button == null)
                continue;
            Vector3 p = go.GetComponentInParent<Canvas>() != null || Camera.main == null
                ? go.transform.position : Camera.main.WorldToScreenPoint(go.transform.position);
            StringBuilder s = new StringBuilder(go.name);
            s.AppendFormat(CultureInfo.InvariantCulture, " ({0:0},{1:0})", p.x, p.y);
            if (text != null && text.enabled)
                s.Append(" \"" + text.text + "\"");
            if (button != null)
                s.Append(button.interactable ? " [on]" : " [off]");
            if (image != null && image.enabled && image.sprite != null)
                s.Append(" sprite=" + image.sprite.name);
            Console.WriteLine(s);
        }
        // The IMGUI buttons drawn in the last frame, at their centre in screen pixels (GUI y runs top-down).
        foreach (var b in Engine.GuiButtons)
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "GUI \"{0}\" ({1:0},{2:0})",
                b.text, b.rect.x + b.rect.width / 2, Screen.height - b.rect.y - b.rect.height / 2));
    }
}
