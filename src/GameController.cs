/*
 * Runs a level's tank waves and decides the win. Awake restores the sound setting and level from
 * ES2 storage and scales the wave size and wave count by level. Start finds or instantiates the
 * GUI and the player. FixedUpdate starts SetupMission whenever turns remain and no Tank-tagged
 * object exists, and SpawnTank places one wave and decrements numTurn. The static counters feed
 * GuiController's enemy bar, which Update watches for zero to declare the win.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

	// Prefabs
	public GameObject guiPrefab;
	public GameObject playerPrefab;
	
	//
	// HideInInspector!
	//
	
	[HideInInspector]
	public GuiController guiControl;
	[HideInInspector]
	public PlayerController playerControl;
	public static GameObject player;
	public static float missionPercent;
			
	/// <summary>
	/// Looks up the scene's GameController on first access and caches it; a null result is looked
	/// up again on the next access.
	/// </summary>
	public static GameController instance {
		get {
			if (_instance == null)
			{
				_instance = FindObjectOfType<GameController>();
			}
			return _instance;
		}
	}
	private static GameController _instance = null;
	
	//
	// ENEMY PARAM
	//
	
	public GameObject[] tankPrefab;
	public Transform[] spawnPos;
	public int soldierCountBase;
	public int tankCountBase;
	public int tankIncPerLv;
	public bool isSpwanTank = false;
	public int numTurn;
	/// <summary>
	/// Static, so these values outlive a scene load and are reset only where the code assigns them.
	/// </summary>
	public static int countPrefabs;
	
	public static int aliveTank;
	public static int currentTank;
	public static int totalTank;
	public static int countTurn;
	public static int firstCountTurn;
	
	public static bool isWin = false;
	
	void Awake(){
		// Sound
		if(ES2.Exists(MainConfigs.ES2KEY_SOUND))
		{
			MainConfigs.soundEnable = ES2.Load<bool>(MainConfigs.ES2KEY_SOUND);
		}
		else
		{
			MainConfigs.soundEnable = true;
		}
		
		if(MainConfigs.soundEnable == true)
		{
			AudioListener.volume = 1f;
		}
		else if(MainConfigs.soundEnable == false)
		{
			AudioListener.volume = 0f;
		}
		
		
		isSpwanTank = false;
		
		if(ES2.Exists(MainConfigs.ES2KEY_LEVEL))
		{
			MainConfigs.levelGame = ES2.Load<int>(MainConfigs.ES2KEY_LEVEL);
		}
		else
		{
			MainConfigs.levelGame = 1;
		}
	
	
		// Example: level 5 adds tankIncPerLv*2 tanks per wave and one extra turn, and level 12
		// fixes the wave at 6 tanks and adds two turns, while level 1 keeps the inspector values.
		if(MainConfigs.levelGame > 1 && MainConfigs.levelGame < 10)
		{
			tankCountBase += tankIncPerLv*(MainConfigs.levelGame/2);
			numTurn += MainConfigs.levelGame/5;
		}
		else if(MainConfigs.levelGame >= 10)
		{
			tankCountBase = 6;
			numTurn += MainConfigs.levelGame/5;
		}
		
		
		// numTurn drops by one per wave, so firstCountTurn keeps the starting count for
		// GuiController's health shares.
		firstCountTurn = numTurn;
		countPrefabs = tankCountBase;
	}
	
	void Start() {
		isWin = false;
		SetUp();		
	}
	
	void Update()
	{	
		//Check Enemy alive
		GameObject[] tankList = GameObject.FindGameObjectsWithTag("Tank");
		
		// Integer division halves the Tank-tagged object count, so 7 objects give 3.
		aliveTank = tankList.Length/2;	
		
		//Tell the player they won if the enemy power is 0
		if(instance.guiControl.hpEnemyBar.value == 0 && !isWin)
		{
			instance.guiControl.easyTouch.SetActive(false);
			instance.guiControl.winDialog.SetActive(true);
			isWin = true;
		}
			
		instance.guiControl.ApplyEnemyDamageUI();
	}
	
	// Setup Player and GUI
	private void SetUp() {
        
        // If the GUIController is there, then attach the script to it!
        guiControl = FindObjectOfType<GuiController>();
        if(guiControl == null){
			GameObject gui = Instantiate(guiPrefab) as GameObject;	
			guiControl = gui.GetComponent<GuiController>();			
        }
        
               
        // Setup the player
        playerControl = FindObjectOfType<PlayerController>();
        if(playerControl == null){
			GameObject p = Instantiate(playerPrefab) as GameObject;
			playerControl = p.GetComponentInChildren<PlayerController>();
        }
		
		// Joystick
		if(ES2.Exists(MainConfigs.ES2KEY_SENSITIVE))
		{
			MainConfigs.sensitiveJoystick = ES2.Load<float>(MainConfigs.ES2KEY_SENSITIVE);
		}
		else
		{
			// On the first run sensitivity defaults to 100 and is saved, so later runs load the
			// stored value.
			MainConfigs.sensitiveJoystick = 100; 
			ES2.Save(MainConfigs.sensitiveJoystick, MainConfigs.ES2KEY_SENSITIVE);
		}
		
		// Runs only after sensitiveJoystick has been loaded or defaulted.
		playerControl.SetRotateJoystickValue();
	}
	

	void FixedUpdate(){		
		// Spawn AI
		if(numTurn != 0 )
		{
			// A new wave starts only once no Tank-tagged object remains.
			if(!GameObject.FindWithTag("Tank"))	
			{	
				StartCoroutine("SetupMission");	
			}
		}
		
		// countTurn mirrors numTurn every physics step for GuiController's enemy bar.
		countTurn = numTurn;
	}
	
	IEnumerator SetupMission()
	{
		// Example: 3 tanks per wave over 2 turns give totalTank 6.
		totalTank = tankCountBase * numTurn;
		currentTank = 0;
		
		yield return StartCoroutine("SpawnTank");
	}
	
	// Spawn Coroutice
	public IEnumerator SpawnTank()
	{
		if(isSpwanTank)
			yield return null;
		
		isSpwanTank = true;
		for (int i = 0; i < tankCountBase; i++)
		{	
			int randomIndex = Random.Range(0, tankPrefab.Length);		
			bool occupied = true;
			int pos = 0;
			
			//
			//Check not overlap
			//
			while(true)
			{
				// Keeps drawing random spawn points until the 0.5-radius sphere at that point's
				// local position touches no collider.
				pos = Random.Range(0, spawnPos.Length);
				occupied = Physics.CheckSphere(spawnPos[pos].localPosition, 0.5f);
					
				if(!occupied)
					break;
			}
		
			// Uses the spawn point's world x and z but its local y, with the prefab's own
			// rotation.
			Instantiate( tankPrefab[randomIndex],new Vector3(spawnPos[pos].position.x, spawnPos[pos].localPosition.y, spawnPos[pos].position.z), tankPrefab[randomIndex].transform.localRotation);
			
			totalTank--;
			currentTank++;
			
			if(totalTank <= 0 && currentTank == tankCountBase){			
				break;
			}
		}
		
		// Each wave uses up one turn; at zero, FixedUpdate stops starting new waves.
		numTurn--;
		isSpwanTank = false;
	}
	public void EndGame() {
		guiControl.bloodTexture.SetActive(true);
	}
	IEnumerator RestartGame(){
		yield return new WaitForSeconds(1.5f);
	}
}
