using UnityEngine;

using System.Collections;

public class CameraCaptureSceen : MonoBehaviour {
    public static string screenshotFilename = "gamesscreenshot.png";
    void Start()
    {
        
        StartCoroutine("CaptureScreen");


    }
    void OnGUI()
    {
           
    }
    void Update()
    {
        
    }
    IEnumerator CaptureScreen()
    {
       
        // Captures a single shot one second after Start, saved under screenshotFilename.
        yield return new WaitForSeconds(1);
        Application.CaptureScreenshot(screenshotFilename); //this will copy to your game folder (Game name _DATA folder)  
       
      
    }
}
