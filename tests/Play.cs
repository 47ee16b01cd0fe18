using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example's first scene afresh, with no saved settings, drives it with the
/// example's commands and reads what it printed.</summary>
public abstract class Play
{
    protected readonly StringWriter printed = new StringWriter();

    protected Play()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Screen.width = 1080;
        Screen.height = 1920;
        Engine.Out = printed;
        Scenes.Register();
    }

    protected void Start(int seed = 1)
    {
        Random.InitState(seed);
        Engine.Load(Scenes.First);
    }

    /// <summary>From the start to GamePlay, with the first rise over and the board settled.</summary>
    protected void StartGamePlay(int seed = 1)
    {
        Start(seed);
        Do("frames 130", "click playButton", "frames 60");
    }

    /// <summary>A swipe from the player to the target, in screen pixels.</summary>
    protected static void Shoot(Vector2 target)
    {
        Vector2 player = Commands.OnScreen(C_Player.instance);
        Do($"press {player.x} {player.y}", $"release {target.x} {target.y}");
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command);
    }

    protected static void Frames(int n) => Do("frames " + n);

    protected int Count(string line) => Regex.Matches(printed.ToString(), "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
}
