/*
 * Handles the game-over dialog's buttons. Restart and a confirmed Quit both unfreeze time, reset
 * the shared game flags, remove the ad banner, reset progress to level 1 with starting ammo, and
 * save it through ES2. Restart then loads scene 1, and Quit loads scene 0.
 */
using UnityEngine;
public class GameOverDialogController : MonoBehaviour {

	public GameObject confirmQuitPanel;
	public GameObject mainPanel;
	
	void Start () {
		if (GameObject.Find("AdmobMainGame"))
			GameObject.Find("AdmobMainGame").GetComponent<AdmobScript>().ShowBanner();
	}
	
	void Update () {
	
	}
	
	public void RestartOnClick()
	{
		// Game over froze time at 0, and timeScale is global, so the next scene would stay frozen
		// without this.
		Time.timeScale = 1f;
		GuiController.isGameOver = false;
		GuiController.isPause = false;
		GuiController.isPlaying = true;
		GameController.isWin = false;
		
		if (GameObject.Find("AdmobMainGame"))
			GameObject.Find("AdmobMainGame").GetComponent<AdmobScript>().DestroyBanner();
		
		MainConfigs.levelGame = 1;
		// Ammo slots reset to 200, 10, 5 and 5 before both values are saved.
		MainConfigs.ammo[0] = 200; 
		MainConfigs.ammo[1] = 10;
		MainConfigs.ammo[2] = 5;
		MainConfigs.ammo[3] = 5;
		
		ES2.Save(MainConfigs.levelGame, MainConfigs.ES2KEY_LEVEL);
		ES2.Save(MainConfigs.ammo, MainConfigs.ES2KEY_AMMO);
		
		Application.LoadLevel(1);	
	}
	
	public void QuitOnClick()
	{
		// Quit only swaps to the confirmation panel; YesOnClickQuitButton or NoOnClick settles it.
		confirmQuitPanel.SetActive(true);
		mainPanel.SetActive(false);
	}
	
	public void YesOnClickQuitButton()
	{
		Time.timeScale = 1f;
		GuiController.isGameOver = false;
		GuiController.isPause = false;
		GuiController.isPlaying = true;
		GameController.isWin = false;
		
		if (GameObject.Find("AdmobMainGame"))
			GameObject.Find("AdmobMainGame").GetComponent<AdmobScript>().DestroyBanner();
		
		MainConfigs.levelGame = 1;
		MainConfigs.ammo[0] = 200; 
		MainConfigs.ammo[1] = 10;
		MainConfigs.ammo[2] = 5;
		MainConfigs.ammo[3] = 5;
		
		ES2.Save(MainConfigs.levelGame, MainConfigs.ES2KEY_LEVEL);
		ES2.Save(MainConfigs.ammo, MainConfigs.ES2KEY_AMMO);
		
		Application.LoadLevel(0);			
	}
	
	public void NoOnClick()
	{
		confirmQuitPanel.SetActive(false);
		mainPanel.SetActive(true);
	}
}
