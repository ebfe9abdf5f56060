/*
 * Runs when the win dialog appears. It raises the level by one, adds an ammo reward sized by the
 * new level and copies the totals into MainConfigs. Nothing is saved until Next Level is pressed,
 * which saves the level and ammo and loads the loading scene. Quitting goes through a confirm
 * panel and loads scene 0 without saving.
 */
using UnityEngine;

public class WinDialogController : MonoBehaviour 
{
    public GameObject easyTouch;
    public GameObject confirmQuitPanel;
    public GameObject mainPanel;
	// Use this for initialization
	void Start () 
    {
        // The ad object may be missing from this scene, so each use checks Find first.
        if (GameObject.Find("AdmobMainGame"))
            GameObject.Find("AdmobMainGame").GetComponent<AdmobScript>().ShowBanner();
        MainConfigs.levelGame += 1;
        // The reward tier uses the new level: finishing level 4 makes it 5, which gives the middle
        // reward of 150, 15, 10 and 10.
        if (MainConfigs.levelGame < 5)
        {
            PlayerController.ammo[0] += 100;
            PlayerController.ammo[1] += 7;
            PlayerController.ammo[2] += 5;
            PlayerController.ammo[3] += 5;
        }
        else if (MainConfigs.levelGame >= 5 && MainConfigs.levelGame < 10)
        {
            PlayerController.ammo[0] += 150;
            PlayerController.ammo[1] += 15;
            PlayerController.ammo[2] += 10;
            PlayerController.ammo[3] += 10;
        }
        else if (MainConfigs.levelGame >= 10)
        {
            PlayerController.ammo[0] += 200;
            PlayerController.ammo[1] += 20;
            PlayerController.ammo[2] += 15;
            PlayerController.ammo[3] += 15;
        }

        // Copying the totals into MainConfigs lets NextLevelOnClick save them.
        MainConfigs.ammo[0] = PlayerController.ammo[0];
        MainConfigs.ammo[1] = PlayerController.ammo[1];
        MainConfigs.ammo[2] = PlayerController.ammo[2];
        MainConfigs.ammo[3] = PlayerController.ammo[3];
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void NextLevelOnClick()
    {
        // The time scale is set back to 1 before loading, since it carries across scenes.
        Time.timeScale = 1f;
        GameController.isWin = false;
        if (GameObject.Find("AdmobMainGame"))
            GameObject.Find("AdmobMainGame").GetComponent<AdmobScript>().HideBanner();
        ES2.Save<int>(MainConfigs.levelGame,MainConfigs.ES2KEY_LEVEL);
        ES2.Save<int>(MainConfigs.ammo,MainConfigs.ES2KEY_AMMO);
        Application.LoadLevel("LoadingScene");
    }

    public void QuitOnClick()
    {
        confirmQuitPanel.SetActive(true);
        mainPanel.SetActive(false);
    }

    /// <summary>
    /// Quitting from here leaves the raised level and the ammo reward unwritten to the store.
    /// </summary>
    public void YesOnClickQuitButton()
    {
        GuiController.isGameOver = false;
        GuiController.isPause = false;
        GuiController.isPlaying = true;
        GameController.isWin = false;
        if (GameObject.Find("AdmobMainGame"))
            GameObject.Find("AdmobMainGame").GetComponent<AdmobScript>().HideBanner();
        Application.LoadLevel(0);
    }

    public void NoOnClick()
    {
        confirmQuitPanel.SetActive(false);
        mainPanel.SetActive(true);
    }
}
