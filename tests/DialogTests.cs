/*
 * Tests for the HUD, the pause, win and game-over dialogs and the interstitial throttle. They
 * drive the main game scene by clicking named UIButtons through Play.Click, then check labels,
 * Time.timeScale, the loaded scene name and the values written through ES2. Ad state is read from
 * the AdmobScript that Play.Ad looks up by object name.
 */
using System;
using UnityEngine;
using Xunit;

public class DialogTests
{
    [Fact]
    public void Hud_StateWeaponsBlood()
    {
        Play.Load(1);
        Assert.Equal("1", Play.Get<UILabel>("LevelLabel").text);
        Assert.False(Play.Ad.bannerShown);
        Play.Click("2");
        // Button 2 selects the third slot, which holds the default 5 rounds and shows its own ammo
        // icon.
        Assert.Equal("5", Play.Get<UILabel>("AmmoLabel").text);
        Assert.True(Play.Shown("AmmoIcon2"));
        Play.Player.ApplyNormalDamage(10);
        Assert.Equal("90", Play.Get<UILabel>("HPLabel").text);
        // 10 damage from 100 shows 90 on the label and 0.9 on the bar.
        Assert.Equal(0.9f, Play.Get<UISlider>("HPBar").value);
        Assert.True(Play.Shown("Blood"));
        GameController.instance.guiControl.FadeOut();
        // After FadeOut, 3.1 seconds is enough for the blood overlay to hide and the support label
        // to reach alpha 0.
        Host.Run(3.1f);
        Assert.False(Play.Shown("Blood"));
        Assert.Equal(0f, Play.Get<UILabel>("SupportLabel").alpha);
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.True(Play.Shown("Dialog"));
        // Escape on the HUD opens the dialog and pauses the game by setting timeScale to 0.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Win_QuitAsksThenMenu()
    {
        Play.Load(1);
        Play.Win();
        Assert.True(Play.Ad.bannerShown);
        Play.Click("Quit");
        Assert.True(Play.Shown("WinConfirmQuitPanel"));
        Play.Click("No");
        Assert.True(Play.Shown("WinPanel"));
        // Play.Ad finds the ad object by its name, so once it is renamed here Play.Ad no longer
        // reaches it until a new scene is loaded.
        Play.Ad.gameObject.name = "Ads";
        Play.Click("Quit");
        Play.Click("Yes");
        Assert.Equal("Menu", Host.sceneName);
        // Quitting from the win dialog clears the saved level, while Next (below) saves the
        // following level and goes to the loading scene.
        Assert.False(ES2.Exists("es2Level"));
        Play.Load(1);
        Play.Win();
        Play.Ad.gameObject.name = "Ads";
        Play.Click("Next");
        Assert.Equal(2, ES2.Load<int>("es2Level"));
        Assert.Equal("LoadingScene", Host.sceneName);
    }

    [Theory]
    [InlineData(3, 300)]
    [InlineData(4, 350)]
    [InlineData(9, 400)]
    public void WinRewardTiers(int level, int ammo)
    {
        Play.Load(1, level);
        Play.Win();
        // Winning raises the level by one and sets slot 0 to a reward that depends on the level:
        // 300 at level 3, 350 at level 4 and 400 at level 9.
        Assert.Equal(level + 1, MainConfigs.levelGame);
        Assert.Equal(ammo, PlayerController.ammo[0]);
    }

    [Fact]
    public void GameOver_RestartOrQuit()
    {
        Play.Load(1, 4);
        Play.Player.ApplyNormalDamage(100);
        Host.Run(0.04f);
        // Death pauses the game and shows the banner within 0.04 seconds.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Ad.bannerShown);
        Play.Ad.gameObject.name = "Ads";
        Play.Click("Quit");
        Play.Click("No");
        Play.Click("Restart");
        Assert.Equal(1f, Time.timeScale);
        // Restart unpauses, refills health to 100 and saves level 1 in place of the level 4 that
        // was loaded.
        Assert.Equal(100, PlayerController.healthPoint);
        Assert.Equal(1, ES2.Load<int>("es2Level"));
        Host.Step();
        Play.Ad.gameObject.name = "Ads";
        Play.Player.ApplyNormalDamage(100);
        Host.Step();
        Play.Click("Quit");
        // A second death, after one step, brings the dialog back, and this time Quit then Yes
        // leads to the menu.
        Play.Click("Yes");
        Assert.Equal("Menu", Host.sceneName);
    }

    [Fact]
    public void Pause_SettingsResumeQuit()
    {
        Play.Load(1);
        Play.Click("Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Play.Shown("EasyTouch"));
        Play.Click("Setting");
        Play.Get<UIToggle>("SoundToggle").value = false;
        Play.Get<UISlider>("SensitiveSlider").value = 0.25f;
        // Sensitivity is stored as the slider value times 100, so 0.25 gives a joystick speed of
        // 25.
        Assert.Equal(25f, Play.Player.rotateJoystick.speed.x);
        Play.Click("Back");
        Assert.Equal(0f, AudioListener.volume);
        // The sound and sensitivity settings are applied and saved when Back is clicked.
        Assert.Equal(25f, ES2.Load<float>("es2Sensitive"));
        Play.Click("Restart");
        Play.Click("No");
        Play.Click("Resume");
        Assert.Equal(1f, Time.timeScale);
        // Resume restores time and the touch controls that Pause had hidden.
        Assert.True(Play.Shown("EasyTouch"));
        Play.Click("Pause");
        Play.Click("Quit");
        Play.Click("YesQuit");
        Assert.Equal("Menu", Host.sceneName);
    }

    [Fact]
    public void Interstitial_OnceOnWin()
    {
        Play.Load(1);
        Play.Win();
        Host.Run(1f);
        Assert.Equal(1, Play.Ad.interstitialsShown);
        // Showing the interstitial stores the time it was shown under InterstitialTime.
        Assert.True(ES2.Exists("InterstitialTime"));
    }

    [Fact]
    public void InterstitialThrottle()
    {
        Play.Load(1);
        AdmobScript ad = Play.Ad;
        GuiController gui = GameController.instance.guiControl;
        gui.ShowInterstitialAds();
        gui.ShowInterstitialAds();
        // A second call straight after the first shows nothing, so calls too close together are
        // dropped.
        Assert.Equal(1, ad.interstitialsShown);
        // Saving a time five minutes in the past lets the next call show another interstitial.
        ES2.Save(DateTime.Now.AddMinutes(-5).ToString(), "InterstitialTime");
        gui.ShowInterstitialAds();
        Assert.Equal(2, ad.interstitialsShown);
    }
}
