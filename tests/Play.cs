using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine afresh, with no saved settings, and reads what it printed.</summary>
public abstract class Play
{
    protected readonly StringWriter printed = new StringWriter();

    protected Play()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Engine.Out = printed;
    }

    protected static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }
}
