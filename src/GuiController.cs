/*
 * Drives the in-game HUD: the player health bar and label, the ammo display, weapon buttons, the
 * pause, escape and game-over dialogs, the enemy power bar and interstitial ads. Start splits a
 * 100-point enemy pool into 30 for tanks, 40 for soldiers and 30 for aircraft, and spreads each
 * share over that enemy type's total spawn count. ApplyEnemyDamageUI, which GameController calls
 * every frame, rebuilds the bar from living enemies plus those still to come. The static flags
 * isGameOver, isPause and isPlaying are shared with the dialog scripts.
 */
using UnityEngine;
using System.Collections;

public class GuiController : MonoBehaviour {
	
	//
	//Support label
	//
	public GameObject supportLabel;
	
	// Lable
	public UILabel hitPointLabel;
	
	// HP;
	public UISprite hpForeground;
	public UISlider hpBar;		// Player
	public UISprite hpEnemyForeground;
	public UISlider hpEnemyBar;	// Enemy
	
	public float bloodTime;
	public GameObject bloodTexture;
	
	//
	//Ammo
	//
	public GameObject[] ammoGui;
	public UILabel ammoLabel;
	
	private int weaponIndex;			// Current weapon
	
	//
	// Pause Game
	//
	public GameObject easyTouch;
	
	public GameObject pauseDialogPrefab;
	public GameObject winDialog;
	public GameObject Dialog;
	
	public UILabel level;
	public static bool isGameOver;
	public GameObject gameOver;
	public static bool isPause = false;
	public static bool isPlaying = true;
	public GameObject Admob;
	
	void Awake()
	{
		// Statics survive scene loads, so each new scene resets them here.
		Time.timeScale = 1f;
		isGameOver = false;
		isPause = false;
		isPlaying = true;
		
		Admob.GetComponent<AdmobScript>().RequestInterstitial();
		Admob.GetComponent<AdmobScript>().RequestBanner();
	}
	//For Enemy
	float tankHealth;
	float soldierHealth;
	float aircraftHealth;
		
	int numSoldier;
	int numTank;
	float soldierPer;
	float tankPer;
	int turnSoldier;
	int turnTank;
	
	int numAir;
	float airPer;
	int turnAir;
	System.DateTime interstitialAdsDate;
	public double timeShowInterstitialInMinutes = 2f;
	
	public void Start()
	{			
		//
		//Load Progress Game
		//
		level.text = MainConfigs.levelGame.ToString();	
		
		//
		// Player HP
		//
		
		//Weapon
		weaponIndex = 0;
		
		hpBar.value = PlayerController.healthPoint/100f;
		
		//Enemy HP
		tankHealth = 30;
		soldierHealth = 40;
		aircraftHealth = 30;
		
		//Soldier
		numSoldier = GameObject.Find("SoldierController").GetComponent<SpawnSoldier>().BaseSoldierNumber;
		turnSoldier = SpawnSoldier.firstCountTurn;
		
		if(numSoldier*turnSoldier != 0)
		{
			// Example: 4 soldiers per turn over 2 turns give 40/8 = 5 bar points per soldier; a
			// zero count or turn count sets the share to 0 instead of dividing by zero.
			soldierPer = soldierHealth/(numSoldier*turnSoldier);
		}	
		else
		{
			soldierPer = 0f;
		}
		
		//Aircraft
		numAir = GameObject.Find("AircraftController").GetComponent<SpawnAirCraft>().BaseAirCraftrNumber;
		turnAir = SpawnAirCraft.firstCountTurn;
		
		if(numAir*turnAir != 0)
		{
			airPer = aircraftHealth/(numAir*turnAir);
		}
		else
		{
			airPer = 0f;
		}
		
		//Tank
		numTank = GameObject.Find("GameController").GetComponent<GameController>().tankCountBase;
		turnTank = GameController.firstCountTurn;
		
		// The tank share divides by GameController.countPrefabs, which GameController.Awake sets,
		// not by numTank.
		if(GameController.countPrefabs*turnTank != 0)
		{
			tankPer = tankHealth/(GameController.countPrefabs*turnTank);
		}	
		else
		{
			tankPer = 0f;
		}
		
		//Update Enemy HP-bar
		hpEnemyBar.value = (tankHealth+soldierHealth+aircraftHealth)/100;
		
		//Update the player's HP-bar
		hitPointLabel.text = PlayerController.healthPoint.ToString();
	
		//
		// Ammo
		//
		ammoLabel.text = PlayerController.ammo[PlayerController.currentAmmo].ToString();
	}
	
	void Update()
	{
		// Escape freezes time and shows only the sound-and-quit Dialog, hiding the other dialogs.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Time.timeScale = 0f;
			isPlaying = false;
			pauseDialogPrefab.SetActive(false);
			gameOver.SetActive(false);
			winDialog.SetActive(false);
			Dialog.SetActive(true);	//Sound & Quit game
		}
		
		//Game Over, player out of life
		if(PlayerController.healthPoint <= 0 && isGameOver == false)
		{	
			//Update the player's HP-bar
			hpBar.value = 0f;
			hitPointLabel.text = PlayerController.healthPoint.ToString();
			
			Time.timeScale = 0f;
			isGameOver = true;
			isPlaying = true;
					
			gameOver.SetActive(true);
			StartCoroutine("ShowAd");
		}
		
		//Player Win
		if(GameController.isWin)
		{
			isPlaying = true;
			StartCoroutine("ShowAd");	
		}
		else
		{
			if(isGameOver == false)
			{
				Admob.GetComponent<AdmobScript>().HideBanner();
			}
		}
		
		//Update Current Ammo
		ammoLabel.text = PlayerController.ammo[PlayerController.currentAmmo].ToString();
		
		//Update Enemy HP		
		turnTank = GameController.countTurn;
		turnSoldier = SpawnSoldier.countTurnSoldier;
		turnAir = SpawnAirCraft.countTurnAir;
	}
	
	//Weapon Button on click
	public void OnWeaponOnClick()
	{
		// The clicked button's object name must be an integer weapon index; int.Parse throws
		// otherwise.
		weaponIndex = int.Parse (UIButton.current.name);
		
		Debug.Log( "OnWeaponOnClick" + weaponIndex + "--" + GameController.instance.playerControl.weaponControl.CurrentWeapon);
			
		
		//if current weapon is same => Not change
		// Changed index of current ammo
		if(GameController.instance.playerControl.weaponControl.CurrentWeapon != weaponIndex)
		{
			PlayerController.currentAmmo = weaponIndex;
		
			//Swap the selected ammo
			for(int i = 0; i < ammoGui.Length; i++)
			{
					if(i == PlayerController.currentAmmo)
					{
						ammoGui[i].SetActive(true);
					}
					else
					{
						ammoGui[i].SetActive(false);
					}
			}
		
			GameController.instance.playerControl.ChangeWeapon(weaponIndex);	
		}
	}
	
	public void PauseOnClick()
	{ 			
		isPause = true;
		isPlaying = false;
		Time.timeScale = 0;
		
		//Disable joy stick
		easyTouch.SetActive(false);
		pauseDialogPrefab.SetActive(true);
	}
	
	public void ApplyPlayerDamagedUI()
	{
		hpBar.value = PlayerController.healthPoint/100f;
		hitPointLabel.text = PlayerController.healthPoint.ToString();
	
		// Above 0.5 is green, above 0.25 up to 0.5 is yellow, and below 0.25 is red; exactly 0.25
		// keeps the previous colour. Example: 30 HP gives 0.3, which is yellow.
		if(hpBar.value <= 0.5f && hpBar.value > 0.25f && hpForeground.color != Color.yellow)
		{
			hpForeground.color = Color.yellow;
		}
		else if(hpBar.value < 0.25f && hpForeground.color != Color.red)
		{
			hpForeground.color = Color.red;
		}
		else if(hpBar.value > 0.5f)
		{
			hpForeground.color = Color.green;
		}
		
		// Skipped while the overlay is already showing, so hits within bloodTime do not start
		// extra coroutines.
		if(!bloodTexture.activeSelf)
		{
			StartCoroutine("ShowBloodGUI");
		}
	}
	
	//At the beginnning of game
	public void ApplyHealth()
	{
		hpBar.value = (PlayerController.healthPoint/100f);
		hitPointLabel.text = PlayerController.healthPoint.ToString();
		if(hpBar.value <= 0.5f && hpBar.value > 0.25f && hpForeground.color != Color.yellow)
		{
			hpForeground.color = Color.yellow;
		}
		else if(hpBar.value < 0.25f && hpForeground.color != Color.red)
		{
			hpForeground.color = Color.red;
		}
		else if(hpBar.value > 0.5f)
		{
			hpForeground.color = Color.green;
		}
	}
	
	public void ApplyEnemyDamageUI()
	{
		// Example: countPrefabs 3 over 2 turns gives tankPer 5. Before any spawn this is 5*(0+3*2)
		// = 30, and after one wave spawns it is 5*(3+3*1) = 30. Each tank destroyed then removes 5
		// points.
		hpEnemyBar.value = (tankPer*(GameController.aliveTank + ((GameController.countPrefabs)*turnTank)) 
							+ soldierPer*(SpawnSoldier.countSoldier + (numSoldier*turnSoldier))
							+ airPer*(SpawnAirCraft.countAir + (numAir*turnAir)))/100;
	}
	
	IEnumerator ShowBloodGUI()
	{
		bloodTexture.SetActive(true);
		yield return new WaitForSeconds(bloodTime);
		bloodTexture.SetActive(false);
	}
	
	public IEnumerator ShowAd() {
		
		ShowInterstitialAds();
	    yield return new WaitForSeconds (0.5f);
	}
	/// <summary>
	/// Show quang cao o man hinh chinh
	/// </summary>
	public void ShowInterstitialAds()
	{
		// Needs a network connection. The last show time is stored as a string under
		// InterstitialTime, and the ad shows only when more than timeShowInterstitialInMinutes
		// have passed, or at once if no time was stored.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(ES2.Exists("InterstitialTime"))
			{
				interstitialAdsDate = System.DateTime.Parse(ES2.Load<string>("InterstitialTime"));
				double elapsedMinutes = System.DateTime.Now.Subtract(interstitialAdsDate).TotalMinutes;
				if(elapsedMinutes > timeShowInterstitialInMinutes){
					ES2.Save(System.DateTime.Now.ToString(),"InterstitialTime");
					Admob.GetComponent<AdmobScript>().ShowInterstitial();
					Debug.Log("ShowInterstitialAds");
				}
			}
			else
			{
				ES2.Save(System.DateTime.Now.ToString(),"InterstitialTime");
				Admob.GetComponent<AdmobScript>().ShowInterstitial();
			}
		}
	}
	//Support label
	IEnumerator Fade()
	{
		// Fades in instantly, holds for half a second, then fades out over three seconds.
		FadeIn();
		yield return new WaitForSeconds(0.5f);
		FadeOut();
	}
	
	public void FadeIn()
	{
		//change alpha
		iTween.ValueTo(supportLabel,iTween.Hash( 
			"from", 0f,
			"to", 1f,
			"time", 0f,
			"onupdatetarget", this.gameObject,
			"onupdate", "setAlpha",
			"easetype", iTween.EaseType.easeOutExpo
			));
	}
	
	public void FadeOut()
	{
		//change alpha
		iTween.ValueTo(supportLabel,iTween.Hash( 
			"from", 1f,
			"to", 0f,
			"time", 3f,
			"onupdatetarget", this.gameObject,
			"onupdate", "setAlpha",
			"easetype", iTween.EaseType.easeOutExpo
			));
	}
	
	/// <summary>
	/// iTween calls this on every update with the tweened value; only the label's alpha changes.
	/// </summary>
	public void setAlpha(float newAlpha) {		
		supportLabel.GetComponent<UILabel>().color = new Color(supportLabel.GetComponent<UILabel>().color.r,supportLabel.GetComponent<UILabel>().color.g,supportLabel.GetComponent<UILabel>().color.b,newAlpha);
	 } 
}
