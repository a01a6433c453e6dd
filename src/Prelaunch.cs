/*
 * Startup step: caps the frame rate at 60, picks the tk2d asset platform from the screen width,
 * logs the resolution, then loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Prelaunch : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;

        //Check System for initial size:
        if (Screen.width > 320) 
        {
            tk2dSystem.CurrentPlatform = "2x";
        }
        else 
        {
            tk2dSystem.CurrentPlatform = "1x";
        }
            
        Debug.Log("CURRENT PLATFORM (main) : " + tk2dSystem.CurrentPlatform );

        Debug.Log("Device data:");
        Debug.Log("Screen resolution: " + Screen.width + " x " + Screen.height);

        // The scene loads last, after the platform has been chosen.
        SceneManager.LoadScene(1);
    }
}
