using UnityEngine;

/// <summary>
/// Spawns aircraft in waves while turns remain; a new wave starts only when no aircraft is left.
/// </summary>
public class SpawnAirCraft : MonoBehaviour
{
    public int AirCraftTurnNumber;
    public int BaseAirCraftrNumber;
    public GameObject AirCraftPrefab;
    public Transform[] spawnPos;

    public static int countAir;
    public static int countTurnAir;
    public static int firstCountTurn;

    void Awake()
    {
        firstCountTurn = AirCraftTurnNumber;
    }

    void Update()
    {
        if (GameObject.FindGameObjectsWithTag(AirCraftPrefab.tag).Length == 0 && AirCraftTurnNumber > 0)
        {
            for (int i = 0; i < BaseAirCraftrNumber; i++)
            {
                Instantiate(AirCraftPrefab, spawnPos[i % spawnPos.Length].position, Quaternion.identity);
            }
            AirCraftTurnNumber--;
        }
        countAir = GameObject.FindGameObjectsWithTag(AirCraftPrefab.tag).Length;
        countTurnAir = AirCraftTurnNumber;
    }
}
