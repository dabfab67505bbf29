using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared PlayerPrefs, a fixed seed and new services, with the console read.
/// </summary>
public abstract class SceneTest
{
    private readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Scenes.Setup();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Advertisements.Instance = new Advertisements();
        GameServices.Instance = new GameServices();
        Engine.quit = false;
        Console.SetOut(output);
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    protected static void Do(params string[] lines)
    {
        Array.ForEach(lines, Program.Do);
    }

    protected static GameObject Find(string name)
    {
        return Program.Find(name);
    }
}
