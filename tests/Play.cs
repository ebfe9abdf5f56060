using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes as the host does, each test on a save folder of its own.
/// </summary>
public static class Play
{
    static Play()
    {
        Scenes.Register();
    }

    public static string SaveFolder { get; private set; }

    public static void NewSave()
    {
        SaveFolder = Path.Combine(Path.GetTempPath(), "tank-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable(Application.SaveFolderVariable, SaveFolder);
    }

    public static void Load(int scene, bool newSave = true)
    {
        if (newSave) NewSave();
        Time.timeScale = 1f;
        Host.Load(scene);
        Host.Step();
    }

    public static T Get<T>(string name) where T : Component
    {
        return Host.Active().First(o => o.name == name && o.GetComponent<T>()).GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static void Click(string name)
    {
        Get<UIButton>(name).Click();
        Host.Step();
    }

    public static void Hold(string button, float seconds)
    {
        Host.HoldButton(button, true);
        Host.Run(seconds);
        Host.HoldButton(button, false);
    }
}
