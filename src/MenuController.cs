/*
 * Drives the main menu. Start reads the saved level, sound and sensitivity into MainConfigs and
 * shows them in the controls. Play and Restart hide the ad banner and load the loading scene, and
 * Restart first resets progress. The settings panel writes sound at once and sensitivity only when
 * Back is pressed.
 */
using UnityEngine;
public class MenuController : MonoBehaviour 
{
    public GameObject Dialog;
    public GameObject playGamePanel;
    public GameObject settingPanel;
    public UILabel continueLabel;
    public UILabel restart;
    public UIToggle soundCheckbox;
    public UISlider sensitiveSlider;
    /// <summary>
    /// Awake runs before any Start, so the banner is requested before Start shows it.
    /// </summary>
    void Awake()
    {
        GameObject.Find("AdmobMenu").GetComponent<AdmobScript>().RequestBanner();
    }
	// Use this for initialization
	void Start () 
    {
        GameObject.Find("AdmobMenu").GetComponent<AdmobScript>().ShowBanner();

        // A missing level key means a first run, which is treated as level 1.
        if (ES2.Exists(MainConfigs.ES2KEY_LEVEL))
        {
            MainConfigs.levelGame = ES2.Load<int>(MainConfigs.ES2KEY_LEVEL);
        }
        else
        {
            MainConfigs.levelGame = 1;
        }

        // At level 1 there is nothing to continue, so the main button reads Start and the restart
        // label is made invisible.
        if (MainConfigs.levelGame == 1)
        {
            continueLabel.text = "Start";
            restart.alpha = 0f;
        }
        else
        {
            continueLabel.text = "Continue";
        }

        if (ES2.Exists(MainConfigs.ES2KEY_SOUND))
        {
            MainConfigs.soundEnable = ES2.Load<bool>(MainConfigs.ES2KEY_SOUND);
        }
        else
        {
            MainConfigs.soundEnable = true;
        }

        // The listener volume and the checkbox are set together so that the sound state and the
        // control agree.
        if (MainConfigs.soundEnable)
        {
            AudioListener.volume = 1f;
            soundCheckbox.value = true;
        }
        else if(!MainConfigs.soundEnable)
        {
            AudioListener.volume = 0f;
            soundCheckbox.value = false;
        }


        if (ES2.Exists(MainConfigs.ES2KEY_SENSITIVE))
        {
            MainConfigs.sensitiveJoystick = ES2.Load<float>(MainConfigs.ES2KEY_SENSITIVE);
        }
        else
        {
            MainConfigs.sensitiveJoystick = 100f;
        }
        
        // Sensitivity is held as 0 to 100 while the slider uses 0 to 1; for example, a saved 60
        // sets the slider to 0.6.
        sensitiveSlider.value = MainConfigs.sensitiveJoystick / 100f;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Escape, which is also the Android back key, hides the play panel and opens Dialog.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            playGamePanel.SetActive(false);
            Dialog.SetActive(true);
        }
	}

    public void Play()
    {
        GameController.isWin = false;
        GameObject.Find("AdmobMenu").GetComponent<AdmobScript>().HideBanner();
        Application.LoadLevel("LoadingScene");
    }


    /// <summary>
    /// Resets progress to level 1 with starting ammo of 200, 10, 5 and 5, and saves both before
    /// loading so that the reset persists.
    /// </summary>
    public void Restart()
    {
        MainConfigs.levelGame = 1;
        MainConfigs.ammo[0] = 200;
        MainConfigs.ammo[1] = 10;
        MainConfigs.ammo[2] = 5;
        MainConfigs.ammo[3] = 5;
        GameController.isWin = false;
        ES2.Save<int>(MainConfigs.ammo,MainConfigs.ES2KEY_AMMO);
        GameObject.Find("AdmobMenu").GetComponent<AdmobScript>().HideBanner();
        ES2.Save<int>(MainConfigs.levelGame,MainConfigs.ES2KEY_LEVEL);
        Application.LoadLevel("LoadingScene");
    }

    public void Setting()
    {
        playGamePanel.SetActive(false);
        settingPanel.SetActive(true);
    }

    /// <summary>
    /// Called from the toggle's change event, where UIToggle.current is the toggle that fired. The
    /// choice is saved at once.
    /// </summary>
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
        ES2.Save<bool>(MainConfigs.soundEnable, MainConfigs.ES2KEY_SOUND);
    }

    /// <summary>
    /// Sensitivity is saved only here, not while the slider moves.
    /// </summary>
    public void Back()
    {
        ES2.Save<bool>(MainConfigs.soundEnable, MainConfigs.ES2KEY_SOUND);
        ES2.Save<float>(MainConfigs.sensitiveJoystick, MainConfigs.ES2KEY_SENSITIVE);
        settingPanel.SetActive(false);
        playGamePanel.SetActive(true);
    }

    public void SensitiveOnValueChange()
    {
        // A slider value of 0.45 gives a sensitivity of 45, which stays unsaved until Back.
        MainConfigs.sensitiveJoystick = UIProgressBar.current.value * 100f;
    }
}
