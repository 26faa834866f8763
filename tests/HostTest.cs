using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene of host/ as the program does, on a fresh run (no stored prefs, a fixed seed),
/// drives it with the user's commands and keeps what the stand-ins report.
/// </summary>
public abstract class HostTest
{
    readonly StringWriter output = new StringWriter();

    protected void Start(string scene, string playerName = "")
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("name", playerName);
        Time.timeScale = 1;
        Random.InitState(7);
        Engine.Output = output;
        Scenes.Register();
        Engine.LoadScene(scene);
        Said();
    }

    protected void Run(params string[] commands)
    {
        foreach (var command in commands) Commands.Run(command);
    }

    /// <summary>What was reported since the last call.</summary>
    protected string Said()
    {
        var said = output.ToString();
        output.GetStringBuilder().Clear();
        return said;
    }

    protected string Show()
    {
        Said();
        Run("show");
        return Said();
    }

    /// <summary>The line of the "screen" that shows the object at path.</summary>
    protected string Line(string path) => Show().Split('\n').FirstOrDefault(l => l.StartsWith(path + ":")) ?? "";

    protected static GameObject Scene => Engine.Roots.First();

    protected static Transform Find(string path) => Scene.transform.Find(path);
}
