/*
 * The example that plays the engine's part: it registers a builder for every scene, loads the
 * main menu as the game does, and runs the commands typed on standard input, one a line:
 *   tap NAME, drag FROM TO, press NAME, hold NAME SECONDS, swipe left|right, key KEYCODE,
 *   wait SECONDS, show, prefs
 * NAME is an active object's name or a "Parent/Child" path; tap and drag also take a point X,Y in
 * world units, as show prints where each object stands.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    private static bool sceneJustLoaded;

    public static void Main()
    {
        Register();
        Load("menuscreen");
        Run(Console.In, Console.Out);
    }

    public static void Register()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.AddScene("menuscreen", MenuScenes.BuildMenu);
        SceneManager.AddScene("activityselectscreen", MenuScenes.BuildActivitySelect);
        SceneManager.AddScene("arrowgame", ArrowScene.Build);
        SceneManager.AddScene("traingame", TrainScene.Build);
        SceneManager.AddScene("applegame", AppleScene.Build);
        SceneManager.AddScene("foodgame", FoodScene.Build);
        SceneManager.AddScene("jumpgame", JumpScene.Build);
        SceneManager.AddScene("icecreamgame", IcecreamScene.Build);
        SceneManager.AddScene("brickgame", BrickScene.Build);
    }

    /// <summary>Loads the scene at the end of one frame, as the engine does, then runs its Starts.</summary>
    public static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        Engine.Frame();
        StartLoadedScene();
    }

    private static void OnSceneLoaded(Scene scene)
    {
        sceneJustLoaded = true;
    }

    /// <summary>A scene loaded by a command gets one frame more, so what shows has started.</summary>
    private static void StartLoadedScene()
    {
        while (sceneJustLoaded && !Engine.QuitRequested)
        {
            sceneJustLoaded = false;
            Engine.Frame();
        }
    }

    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            Execute(line, output);
        }
    }

    public static void Execute(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap":
                if (ScreenPoint(arg, output) is Vector3 point)
                {
                    Input.SetMouse(point, true);
                    Engine.Frame();
                    Input.SetMouse(point, false);
                    Engine.Frame();
                }
                break;
            case "drag":
                Vector3? from = ScreenPoint(arg, output);
                Vector3? to = words.Length > 2 ? ScreenPoint(words[2], output) : null;
                if (from != null && to != null)
                {
                    Drag(from.Value, to.Value);
                }
                break;
            case "press":
                Press(arg, output);
                break;
            case "hold":
                EventTrigger control = Find(arg, output)?.GetComponent<EventTrigger>();
                if (control == null)
                {
                    output.WriteLine(arg + " is not a control");
                    break;
                }
                control.onPointerDown.Invoke();
                Wait(words.Length > 2 ? Seconds(words[2]) : 0);
                control.onPointerUp.Invoke();
                Engine.Frame();
                break;
            case "swipe":
                Swipe(arg == "left" ? -400f : 400f);
                break;
            case "key":
                if (Enum.TryParse(arg, out KeyCode key))
                {
                    Input.PressKey(key);
                }
                else
                {
                    output.WriteLine("unknown key: " + arg);
                }
                Engine.Frame();
                break;
            case "wait":
                Wait(Seconds(arg));
                break;
            case "show":
                output.WriteLine("scene " + SceneManager.GetActiveScene().name);
                foreach (GameObject root in Engine.RootObjects)
                {
                    Show(root, 1, output);
                }
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.All)
                {
                    output.WriteLine(pref.Key + " = " + pref.Value);
                }
                break;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
        StartLoadedScene();
    }

    private static float Seconds(string text)
    {
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
        return seconds;
    }

    /// <summary>Runs frames for that long, at least one.</summary>
    private static void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameStep));
        for (int i = 0; i < frames && !Engine.QuitRequested; i++)
        {
            Engine.Frame();
        }
    }

    private static GameObject Find(string name, TextWriter output)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            output.WriteLine("no active " + name);
        }
        return found;
    }

    /// <summary>The screen point of a world point written X,Y, or else of the object NAME; null when there is none.</summary>
    private static Vector3? ScreenPoint(string arg, TextWriter output)
    {
        string[] xy = arg.Split(',');
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
        {
            return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        }
        GameObject found = Find(arg, output);
        return found != null ? Camera.main.WorldToScreenPoint(found.transform.position) : (Vector3?)null;
    }

    private static void Press(string name, TextWriter output)
    {
        GameObject found = Find(name, output);
        Button button = found?.GetComponent<Button>();
        if (found != null && button == null)
        {
            output.WriteLine(name + " is not a button");
        }
        else if (button != null && (!button.enabled || !button.interactable))
        {
            output.WriteLine(name + " is not interactable");
        }
        else if (button != null)
        {
            button.onClick.Invoke();
        }
        Engine.Frame();
    }

    /// <summary>Button down at from, moved to to over 0.5 s while held, then up at to.</summary>
    private static void Drag(Vector3 from, Vector3 to)
    {
        Input.SetMouse(from, true);
        Engine.Frame();
        int steps = (int)Math.Round(0.5f / Engine.FrameStep);
        for (int i = 1; i <= steps; i++)
        {
            Input.SetMouse(Vector3.Lerp(from, to, (float)i / steps), true);
            Engine.Frame();
        }
        Input.SetMouse(to, false);
        Engine.Frame();
    }

    /// <summary>A touch from the screen's centre that travels dx pixels in 0.2 s.</summary>
    private static void Swipe(float dx)
    {
        Vector2 start = new Vector2(Camera.ScreenWidth / 2, Camera.ScreenHeight / 2);
        int steps = (int)Math.Round(0.2f / Engine.FrameStep);
        for (int i = 0; i <= steps + 1; i++)
        {
            TouchPhase phase = i == 0 ? TouchPhase.Began : (i > steps ? TouchPhase.Ended : TouchPhase.Moved);
            Input.SetTouches(new Touch { position = new Vector2(start.x + dx * Math.Min(i, steps) / steps, start.y), phase = phase });
            Engine.Frame();
        }
    }

    /// <summary>Each active object with a text, a button, an image or a sprite, indented by depth, and where it stands.</summary>
    private static void Show(GameObject go, int depth, TextWriter output)
    {
        if (!go.activeInHierarchy)
        {
            return;
        }
        string parts = "";
        if (go.GetComponent<Text>() is Text text)
        {
            parts += " text \"" + text.text.Replace("\n", " ") + "\"";
        }
        if (go.GetComponent<Button>() is Button button)
        {
            parts += button.interactable ? " button" : " button (not interactable)";
        }
        if (go.GetComponent<Image>() is Image image)
        {
            parts += " image " + image.sprite;
        }
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
        {
            parts += " sprite " + sprite.sprite;
        }
        if (parts != "")
        {
            Vector3 at = go.transform.position;
            output.WriteLine(new string(' ', depth * 2) + go.name + ":" + parts + " at "
                + at.x.ToString("0.##", CultureInfo.InvariantCulture) + "," + at.y.ToString("0.##", CultureInfo.InvariantCulture));
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, depth + 1, output);
        }
    }
}
