using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example host afresh on Title, with empty prefs.</summary>
public abstract class HostTest
{
    protected static readonly Vector3 Hidden = new Vector3(0, 8, 6), Prompt = new Vector3(0, 0, 6);

    protected HostTest() => Host.Start();

    /// <summary>Feeds the events to the host and returns what was printed.</summary>
    protected static string Run(params string[] events)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { Array.ForEach(events, Host.Handle); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    protected static void Play(int level)
    {
        PlayerPrefs.SetInt("CURRENTLEVEL", level);
        Host.Load("Level " + level);
    }

    /// <summary>Loads Title n times: P where the rate prompt shows, - where it does not.</summary>
    protected static string TitleLoads(int n) => string.Concat(Enumerable.Range(0, n).Select(_ =>
    {
        Host.Load("Title");
        return At("levelinfo") == Prompt ? "P" : "-";
    }));

    protected static string Scene => Application.loadedLevelName;
    protected static Vector3 At(string name) => GameObject.Find(name).transform.position;
    protected static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
}
