using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared scene, cleared PlayerPrefs and time scale 1, and reads what the
/// scripts logged.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter logged = new StringWriter();

    protected SceneTest()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Console.SetOut(logged);
    }

    public virtual void Dispose()
    {
        Console.SetOut(console);
    }

    protected string Log { get { return logged.ToString(); } }

    protected static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    protected static void Frames(float seconds, float frame = 0.1f)
    {
        Engine.RunFrames((int)Math.Round(seconds / frame), frame);
    }

    /// <summary>Checks the scene is not asked for shortly before the given seconds pass, and is soon after.</summary>
    protected static void AskedForAfter(string scene, float seconds)
    {
        Frames(seconds - 0.2f);
        Assert.Null(Application.loadedLevelName);
        Frames(0.3f);
        Assert.Equal(scene, Application.loadedLevelName);
    }
}
