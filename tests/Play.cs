/*
 * Test helpers that load scenes through Host, each load on a new save folder, and that act on the
 * running scene by finding active objects by name or tag. Tests run one at a time (parallelization
 * is off for the assembly) because the game state, Time.timeScale and the save folder variable are
 * all shared statics. A load always comes before the other helpers, since they act only on the
 * running scene.
 */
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
        // Scenes are registered once, before any helper is first used.
        Scenes.Register();
    }

    public static string SaveFolder { get; private set; }

    public static void NewSave()
    {
        // A new GUID per call gives each test its own folder, so no save carries over between
        // tests.
        SaveFolder = Path.Combine(Path.GetTempPath(), "tank-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable(Application.SaveFolderVariable, SaveFolder);
    }

    public static PlayerController Player => GameController.instance.playerControl;

    public static AdmobScript Ad => Get<AdmobScript>("AdmobMainGame");

    public static void Load(int scene, int level, params int[] ammo)
    {
        NewSave();
        ES2.Save(level, "es2Level");
        // Ammo is saved only when given; otherwise the game starts with its own default.
        if (ammo.Length > 0) ES2.Save(ammo, "es2ammo");
        // False keeps the folder that has just been written.
        Load(scene, false);
    }

    public static void Load(int scene, bool newSave = true)
    {
        if (newSave) NewSave();
        // A test that ended paused would leave timeScale at 0, and clearing lastPlayed means a
        // sound assertion can only see sounds from this load.
        Time.timeScale = 1f;
        AudioSource.lastPlayed = null;
        Host.Load(scene);
        // One step runs the scene's start-up before the test looks at it.
        Host.Step();
    }

    public static T Get<T>(string name) where T : Component
    {
        // First throws when no active object has both the name and the component.
        return Host.Active().First(o => o.name == name && o.GetComponent<T>()).GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static void Click(string name)
    {
        Get<UIButton>(name).Click();
        // The step lets the click's result take effect before the next assertion.
        Host.Step();
    }

    public static void Hold(string button, float seconds)
    {
        Host.HoldButton(button, true);
        Host.Run(seconds);
        Host.HoldButton(button, false);
    }

    public static int Count(string name) => Host.Active().Count(o => o.name == name);

    /// <summary>
    /// The cosine of the angle between where from faces and where to lies: 1 means straight at it.
    /// </summary>
    public static float Aim(GameObject from, GameObject to) =>
        Vector3.Dot(from.transform.forward, (to.transform.position - from.transform.position).normalized);

    public static void Kill(params string[] tags)
    {
        foreach (GameObject go in Host.Active().Where(o => tags.Contains(o.tag)))
            go.GetComponent<DamageManager>()?.ApplyDamage(1000);
    }

    public static void Win()
    {
        // Each round waits 4 seconds for enemies to spawn and then kills them all, and it stops
        // once the win dialog shows or after 10 rounds, about 41 seconds.
        for (int i = 0; i < 10 && !Shown("WinDialog"); i++)
        {
            Host.Run(4f);
            Kill("Tank", "Truck", "Soldier", "Aircraft");
            Host.Run(0.1f);
        }
    }
}
