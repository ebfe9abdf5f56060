/*
 * Tests for the menu scene (0), the loading scene (2) and the settings and progress that carry
 * from one run to the next through the ES2 save. They drive the menu's keyboard tank with Host
 * axes and buttons and check what the menu writes to and reads back from the save.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenu_SettingsAndRestart()
    {
        Play.Load(0);
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.True(Play.Shown("Dialog"));
        // Loading again gives a fresh save and a scene that has no open dialog.
        Play.Load(0);
        AdmobScript ad = Play.Get<AdmobScript>("AdmobMenu");
        Assert.True(ad.bannerShown);
        Assert.Equal("Start", Play.Get<UILabel>("ContinueLabel").text);
        // With no saved progress the menu offers Start and hides the restart label at alpha 0.
        Assert.Equal(0f, Play.Get<UILabel>("RestartLabel").alpha);
        Play.Click("Setting");
        Play.Get<UIToggle>("SoundToggle").value = false;
        Play.Get<UISlider>("SensitiveSlider").value = 0.5f;
        Play.Click("Back");
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(ES2.Load<bool>("es2sound"));
        // A slider value of 0.5 is saved as a sensitivity of 50.
        Assert.Equal(50f, ES2.Load<float>("es2Sensitive"));
        Play.Click("Restart");
        Assert.Equal("LoadingScene", Host.sceneName);
        Assert.False(ad.bannerShown);
        // Restart hides the banner, writes the default ammo and goes to the loading scene.
        Assert.Equal(new[] { 200, 10, 5, 5 }, ES2.LoadArray<int>("es2ammo"));
    }

    [Fact]
    public void MenuTank_FiresAndTurns()
    {
        Play.Load(0);
        Host.Run(3f);
        // After 3 seconds the menu tank faces the player within about 8 degrees (cosine above
        // 0.99) and has fired at least twice.
        Assert.True(Play.Aim(GameObject.Find("MenuTank"), GameObject.Find("Player")) > 0.99f);
        Assert.True(Play.Count("MenuShell(Clone)") >= 2);
    }

    [Fact]
    public void Loading_BarThenGame()
    {
        Play.Load(2);
        UISlider bar = Play.Get<UISlider>("LoadingBar");
        Host.Step();
        // After one step the loading bar is part-way, neither empty nor full, and the main game is
        // loaded within 0.1 seconds.
        Assert.InRange(bar.value, 0.01f, 0.99f);
        Host.Run(0.1f);
        Assert.Equal("MainGame", Host.sceneName);
    }

    [Fact]
    public void KeyboardTank_DriveFireSwitch()
    {
        Play.Load(0);
        Transform player = GameObject.Find("Player").transform;
        Host.SetAxis("Horizontal", 0.9f);
        // The tank turns for one second on a Horizontal axis of 0.9, then drives for half a
        // second, ending between 9 and 11 along x.
        Host.Run(1f);
        Host.SetAxis("Horizontal", 0f);
        Host.SetAxis("Vertical", 1f);
        Host.Run(0.5f);
        Host.SetAxis("Vertical", 0f);
        Assert.InRange(player.position.x, 9f, 11f);
        Play.Hold("Fire1", 0.02f);
        Assert.True(Play.Shown("MenuPlayerShell(Clone)"));
        Play.Hold("Fire2", 0.02f);
        // Fire1 fires a shell and Fire2 moves on to weapon 1.
        Assert.Equal(1, player.GetComponentInChildren<WeaponController>().CurrentWeapon);
    }

    [Fact]
    public void SavedProgress_ReadNextRun()
    {
        Play.NewSave();
        ES2.Save(false, "es2sound");
        ES2.Save(40f, "es2Sensitive");
        // NewSave and the ES2 values come first, and loading with false keeps that folder so the
        // game starts from these settings.
        Play.Load(1, false);
        Play.Win();
        Play.Click("Next");
        Host.Run(0.1f);
        Assert.Equal("2", Play.Get<UILabel>("LevelLabel").text);
        Assert.Equal(300, PlayerController.ammo[0]);
        // A saved sensitivity of 40 sets the joystick speed to 40, and the menu slider later shows
        // it divided by 100 as 0.4.
        Assert.Equal(40f, Play.Player.rotateJoystick.speed.x);
        Play.Load(0, false);
        MenuController menu = Play.Get<MenuController>("MenuController");
        Assert.Equal("Continue", menu.continueLabel.text);
        Assert.False(menu.soundCheckbox.value);
        Assert.Equal(0.4f, menu.sensitiveSlider.value);
    }
}
