/*
 * Plays the game as a player would: loads a scene through the example's registration and feeds
 * it the example's commands. The engine stand-in is one world, so tests run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>A freshly loaded scene, empty PlayerPrefs and a seeded Random.</summary>
    public static void Scene(string name, int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(seed);
        GameManager.currentGameID = 0;
        Engine.QuitRequested = false;
        SoundManager.EnableMusicImmediate();
        SoundManager.EnableSoundImmediate();
        Program.Register();
        GameManager.Instance.SetPreviousScreen("activityselectscreen");
        GameManager.Instance.GotoScene(name);
        Program.Load(name);
    }

    /// <summary>Runs the commands and returns what they printed, URLs opened included.</summary>
    public static string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                Program.Execute(command, output);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static GameObject Find(string path)
    {
        return GameObject.Find(path);
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    public static bool Shown(string path)
    {
        return Find(path) != null;
    }

    /// <summary>Taps the largest shown coin or note that still fits, until the amount is paid.</summary>
    public static void Pay(int amount, int[] values, Func<int, string> name)
    {
        for (int i = values.Length - 1; i >= 0 && amount > 0; i--)
        {
            if (values[i] <= amount && Shown(name(values[i])))
            {
                Do("tap " + name(values[i]));
                amount -= values[i];
                i++;
            }
        }
        Assert.Equal(0, amount);
    }

    /// <summary>The sound manager's effects source (made on first use).</summary>
    public static AudioSource Sfx
    {
        get
        {
            bool made = SoundManager.IsSFXMuted;
            return Find("SoundManager/SFX").GetComponent<AudioSource>();
        }
    }
}

public static class Layout
{
    /// <summary>Loads a scene made of what build puts in it, with a camera.</summary>
    public static void Load(System.Action build)
    {
        UnityEngine.SceneManagement.SceneManager.AddScene("layout", () =>
        {
            Kit.Camera();
            build();
        });
        SoundManager.EnableSoundImmediate();
        Program.Register();
        Program.Load("layout");
    }
}
