using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The game keeps static singletons, so every test runs in this one collection, one at a time.
/// </summary>
[CollectionDefinition("Game")]
public class GameCollection
{
}

/// <summary>
/// Starts a scene as the start does, on a fresh engine (a new process) and a save of its own, and
/// drives it with the start's commands.
/// </summary>
public static class Play
{
    /// <summary>
    /// The save file starts with the given lines, "key TAB type TAB value" each.
    /// </summary>
    public static void Load(string scene, params string[] save)
    {
        EngineHost.Reset();
        UIController.FirstIn = true;
        string folder = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllLines(Path.Combine(folder, "playerprefs.txt"), save);
        EngineHost.PersistentDataPath = folder;
        PayBuild.PayBuildPayManage.Instance.AnswerForTests("Fail");
        PublicSceneObject.IsReceiveAndroidBackKeyEvent = true;
        UnityEngine.Random.InitState(1);
        Program.Open(scene);
    }

    /// <summary>
    /// Runs the start's commands, one a line, and returns the last state line.
    /// </summary>
    public static string Do(params string[] commands)
    {
        string state = null;
        foreach (string command in commands)
        {
            state = Program.Run(command);
        }
        return state;
    }

    /// <summary>
    /// Loads GameScene and waits until the intro has handed over to the running runner.
    /// </summary>
    public static PlayerController Run()
    {
        Load("GameScene");
        Program.Wait(8.5f);
        Assert.False(GameData.Instance.IsPause);
        return PlayerController.Instance;
    }
}
