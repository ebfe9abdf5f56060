/*
 * Chooses the scene lighting from the saved level at start. Every fifth level turns off the direct
 * light and sun sky and turns on the flash light, and all other levels do the reverse.
 */
using UnityEngine;

public class WeatherController : MonoBehaviour 
{
    public GameObject directLight;
    public GameObject flashLight;
    public GameObject sunSky;
    public GameObject moonSky;

	// Use this for initialization
	void Start () 
    {
        // Without a saved level, the value already in MainConfigs.levelGame is used.
        if (ES2.Exists(MainConfigs.ES2KEY_LEVEL))
        {
            MainConfigs.levelGame = ES2.Load<int>(MainConfigs.ES2KEY_LEVEL);
        }

        // Levels 5 and 10 leave a remainder of 0 and get the flash-light setup; level 7 leaves 2
        // and does not.
        if (MainConfigs.levelGame % 5 == 0)
        {
            directLight.SetActive(false);
            sunSky.SetActive(false);
            flashLight.SetActive(true);
        }
        else
        {
            directLight.SetActive(true);
            sunSky.SetActive(true);
            flashLight.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
