/*
 * Tests for the set-up that follows from the saved level: defaults on a fresh save, wave sizes,
 * truck spawning, day or night lighting and the camera. Each test saves a level, loads the main
 * game and reads static counters on GameController and SpawnSoldier or checks which named objects
 * are active.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void GameSetUp_Defaults()
    {
        Play.Load(1);
        Assert.Equal(1, MainConfigs.levelGame);
        Assert.Equal(1f, AudioListener.volume);
        Assert.NotNull(GameController.instance.guiControl);
        // On a fresh save the sensitivity is 100 and is written back to the save at start-up.
        Assert.Equal(100f, Play.Player.rotateJoystick.speed.x);
        Assert.Equal(100f, ES2.Load<float>("es2Sensitive"));
    }

    [Theory]
    [InlineData(1, 1, 1, 1)]
    [InlineData(7, 4, 2, 2)]
    [InlineData(12, 6, 3, 3)]
    public void WavesByLevel(int level, int tanks, int turns, int soldierTurns)
    {
        Play.Load(1, level);
        // The table gives the tanks per wave and the tank and soldier turns: level 1 gives 1, 1
        // and 1, level 7 gives 4, 2 and 2, and level 12 gives 6, 3 and 3.
        Assert.Equal(tanks, Play.Get<GameController>("GameController").tankCountBase);
        Assert.Equal(turns, GameController.firstCountTurn);
        Assert.Equal(soldierTurns, SpawnSoldier.firstCountTurn);
        Assert.Equal(tanks, GameController.aliveTank);
    }

    [Fact]
    public void TankWaves_UntilTurnsEnd()
    {
        Play.Load(1, 5);
        // Level 5 starts with three tanks and one turn left.
        Assert.Equal(3, GameController.aliveTank);
        Assert.Equal(1, GameController.countTurn);
        Play.Kill("Tank");
        Host.Run(0.06f);
        Assert.Equal(3, GameController.aliveTank);
        // Killing the first wave brings a fresh wave of three and uses up the last turn, so
        // killing that wave leaves no tanks.
        Assert.Equal(0, GameController.countTurn);
        Play.Kill("Tank");
        Host.Run(0.06f);
        Assert.Equal(0, GameController.aliveTank);
    }

    [Fact]
    public void SoldierTrucks_StopAndUnload()
    {
        Play.Load(1, 7);
        Assert.Single(GameObject.FindGameObjectsWithTag("Truck"));
        Host.Run(2.1f);
        GameObject[] trucks = GameObject.FindGameObjectsWithTag("Truck");
        // Level 7 starts with one truck and has a second one after 2.1 seconds.
        Assert.Equal(2, trucks.Length);
        Host.Run(1f);
        Assert.Equal(RigidbodyConstraints.FreezeAll, trucks[0].rigidbody.constraints);
        Assert.Equal(1, SpawnSoldier.countSoldier);
        Host.Run(1f);
        // A stopped truck freezes its rigidbody and lets out one soldier per second.
        Assert.Equal(2, SpawnSoldier.countSoldier);
    }

    [Theory]
    [InlineData(4, false)]
    [InlineData(10, true)]
    public void Weather_NightEveryFifth(int level, bool night)
    {
        Play.Load(1, level);
        // Level 10 is night (flashlight on, sun and directional light off) and level 4 is day.
        Assert.Equal(night, Play.Shown("FlashLight"));
        Assert.Equal(!night, Play.Shown("SunSky"));
        Assert.Equal(!night, Play.Shown("DirectionalLight"));
    }

    [Fact]
    public void Camera_FollowsAndCaptures()
    {
        Play.Load(1);
        string shot = Path.Combine(Play.SaveFolder, CameraCaptureSceen.screenshotFilename);
        Assert.False(File.Exists(shot));
        GameObject.FindWithTag("Player").transform.position = new Vector3(10f, 0f, 0f);
        Host.Step();
        Transform cam = GameObject.Find("Main Camera").transform;
        // One step after the player is moved to x 10, the camera has moved only part of the way,
        // landing between 1 and 3.
        Assert.InRange(cam.position.x, 1f, 3f);
        Host.Run(1.1f);
        Assert.InRange(cam.position.x, 9.5f, 10.5f);
        // Within 1.1 seconds the camera has caught up, and by then the screenshot has been written
        // into this test's save folder.
        Assert.True(File.Exists(shot));
    }
}
