/*
 * Spawns trucks at random spawn points while a per-level budget of turns remains. Awake sets the
 * budget from the saved level, Start sends the first batch, and Update starts another batch once
 * no Soldier-tagged object is left and the 3-second timer has run out. Each batch makes up to two
 * trucks two seconds apart, and each truck uses one turn.
 */
using UnityEngine;
using System.Collections;

public class SpawnSoldier : MonoBehaviour 
{
	
    public int SoldierTurnNumber;
    public int BaseSoldierNumber;
    public GameObject Player;
    private int currentTurn;
	public Transform SoldierPrefab;
	public Transform[] spawnPos;

    /// <summary>
    /// Refreshed every frame by Update; firstCountTurn keeps the starting budget.
    /// </summary>
    public static int countSoldier;
    public static int countTurnSoldier;
    public static int firstCountTurn;
    
    public int soldierIncPerLv;

    public GameObject truckPrefab;

    private Vector3 pos;
    private int posSpawn;

    public float Distance = 10f;

    private float time = 3f;

    void Awake()
    {
        if (ES2.Exists(MainConfigs.ES2KEY_LEVEL))
        {
            MainConfigs.levelGame = ES2.Load<int>(MainConfigs.ES2KEY_LEVEL);
        }
        else
        {
            MainConfigs.levelGame = 1;
        }

        // Integer division adds one turn per five levels: level 7 adds 1 and level 12 adds 2,
        // while levels 2 to 4 add none.
        if (MainConfigs.levelGame > 1 && MainConfigs.levelGame < 10)
        {
            SoldierTurnNumber += MainConfigs.levelGame / 5;
            Debug.Log("Soldier Turn:" + SoldierTurnNumber);
        }
        
        if (MainConfigs.levelGame >= 10)
        {
            BaseSoldierNumber = 5;
            SoldierTurnNumber += MainConfigs.levelGame / 5;
        }
        BaseSoldierNumber = 5;

        firstCountTurn = SoldierTurnNumber;
    }

	// Use this for initialization
	void Start () 
    {
        StartCoroutine("SpawnTruck");
	}

    // Update is called once per frame
	void Update () 
    {
        // Counting Soldier-tagged objects every frame gives the live number still in the scene.
        GameObject[] soldierList = GameObject.FindGameObjectsWithTag("Soldier");
        GameObject[] truckList = GameObject.FindGameObjectsWithTag("Truck");
        countSoldier = soldierList.Length;
        countTurnSoldier = SoldierTurnNumber;

        // The timer keeps falling below zero between batches. SpawnTruck sets it back to 3 before
        // each wait, so Update cannot start a second batch while one is running.
        time -= Time.deltaTime;
        if (time < 0f && soldierList.Length == 0 && SoldierTurnNumber > 0)
        {
            StartCoroutine("SpawnTruck");
        }
	}

    void FixUpdate()
    {
        
    }

    IEnumerator SpawnTruck()
    {        
        // The random index is shifted by 5 before each truck, down when it is 9 or above and up
        // otherwise; for example, 10 gives 5 and then 10.
        posSpawn = Random.Range(0, spawnPos.Length);
        for (int i = 0; i < 2; i++)
        {
            if (posSpawn >= 9)
            {
                posSpawn = posSpawn - 5;
            }
            else
            {
                posSpawn = posSpawn + 5;
            }
            // The budget is checked for each truck, so a batch stops early when the turns run out.
            if (SoldierTurnNumber > 0)
            {
                Instantiate(truckPrefab, spawnPos[posSpawn].position, Quaternion.identity);
                SoldierTurnNumber--;
            }
            time = 3f;
            yield return new WaitForSeconds(2);
        }
    }

}
