/*
 * Drives the in-game pause dialog. On start it mirrors the sound and sensitivity settings into its
 * controls and freezes game time. Its buttons switch between the pause, settings and confirm
 * panels. Resume and the two confirm handlers set the time scale back to 1. A confirmed restart
 * reloads scene 1, and a confirmed quit loads scene 0 after the shared GUI and win flags are
 * reset.
 */
using UnityEngine;

public class PauseDialogController : MonoBehaviour 
{
    public GameObject easyTouch;
    public GameObject pausePanel;
    public GameObject settingPanel;
    public GameObject confirmPanel;
    public GameObject confirmQuitPanel;
	public UISlider sensitiveSlider;
    public UIToggle soundCheckbox;
	// Use this for initialization
	void Start () 
    {
        soundCheckbox.value = MainConfigs.soundEnable;
        sensitiveSlider.value = MainConfigs.sensitiveJoystick / 100f;
        // A time scale of 0 stops time-scaled updates and physics while the dialog is shown.
        Time.timeScale = 0.0f;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    /// <summary>
    /// Turns the touch controls back on, restores normal time and hides this dialog.
    /// </summary>
    public void Resume()
    {
        easyTouch.SetActive(true);
        Time.timeScale = 1f;
        gameObject.SetActive(false);
    }

    public void SettingOnClick()
    {
        settingPanel.SetActive(true);
        pausePanel.SetActive(false);
    }

    public void BackOnClick()
    {
		// Only sensitivity is saved here; sound is saved as soon as its toggle changes.
		ES2.Save<float>(MainConfigs.sensitiveJoystick, MainConfigs.ES2KEY_SENSITIVE);
        settingPanel.SetActive(false);
        pausePanel.SetActive(true);
    }

    public void RestartOnClick()
    {
        GameController.isWin = false;
        confirmPanel.SetActive(true);
        pausePanel.SetActive(false);
    }

    public void QuitOnClick()
    {
        pausePanel.SetActive(false);
        GameController.isWin = false;
        confirmQuitPanel.SetActive(true);
    }

    public void SoundOnValueChange()
    {
        if (UIToggle.current.value)
        {
            AudioListener.volume = 1f;
        }
        else if (!UIToggle.current.value)
        {
            AudioListener.volume = 0f;
        }
        MainConfigs.soundEnable = UIToggle.current.value;
        ES2.Save<bool>(MainConfigs.soundEnable,MainConfigs.ES2KEY_SOUND);
    }

    public void SensitiveOnValueChange()
    {
        MainConfigs.sensitiveJoystick = UIProgressBar.current.value * 100f;
        // Applies the new sensitivity to the player's rotate joystick at once; for example, slider
        // 0.8 gives a speed of 80 on both axes.
        GameController.instance.playerControl.SetRotateJoystickValue();
    }

    public void YesOnClick()
    {
        // The time scale persists across scene loads, so it must be restored before loading.
        Time.timeScale = 1f;
        GuiController.isGameOver = false;
        GuiController.isPause = false;
        GuiController.isPlaying = true;
        GameController.isWin = false;
        Application.LoadLevel(1);
    }

    public void YesOnClickQuitButton()
    {
        Time.timeScale = 1f;
        GuiController.isGameOver = false;
        GuiController.isPause = false;
        GuiController.isPlaying = true;
        GameController.isWin = false;
        Application.LoadLevel(0);
    }

    public void NoOnClick()
    {
        // Closes whichever confirm panel is open and returns to the pause panel.
        confirmPanel.SetActive(false);
        confirmQuitPanel.SetActive(false);
        pausePanel.SetActive(true);
    }

}
