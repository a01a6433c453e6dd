/*
 * Drives the title screen: it starts the title music, applies a pending level unlock stored in
 * PlayerPrefs, and exposes button handlers that load scenes, ask GameController for review or
 * contact, or open a tweet page, while the back key quits.
 */
using UnityEngine;

public class Title : MonoBehaviour {
    public AudioClip TitleMusic;

    void Start()
    {
        GameController.Instance.PlayTitleMusic();

        // GetInt returns 0 for a missing key, so no unlock happens unless a positive value was
        // stored.
        int shouldUnlock = PlayerPrefs.GetInt("UNLOCK_LEVELS");
        if (shouldUnlock > 0)
        {
            SaveLoadController.UnlockLevels();    
            // The flag is cleared and saved at once so the unlock runs only once.
            PlayerPrefs.SetInt("UNLOCK_LEVELS", 0);
            PlayerPrefs.Save();
        }
    }

    public void Play()
    {
        GameController.Instance.LoadScene("Level Select");
    }
    
    public void GoToShop()
    {
        GameController.Instance.LastLevelName = "Title";
        GameController.Instance.LoadScene("Shop");
    }

    public void GoToSettings()
    {
        GameController.Instance.LastLevelName = "Title";
        GameController.Instance.LoadScene("Settings");
    }
    
    public void ReviewGame()
    {
        GameController.Instance.ReviewGame();
    }

    public void Contact()
    {
        GameController.Instance.Contact();
    }

    public void Tweet()
    {        
        string baseurl = "http://twitter.com/intent/tweet";
        string language = "en";
        string text = "Play Yarn!  It's Fun!";
        // The message and the language are both URL-escaped before they become query parameters of
        // the tweet intent link.
        Application.OpenURL(baseurl + "?text="+ WWW.EscapeURL(text) + "&lang=" + WWW.EscapeURL(language));
    }
    
    void Update()
    {
        // Escape is the Android back key and JoystickButton1 a gamepad's back button, so pressing
        // back on the title screen quits the app.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton1))
        {
            Application.Quit(); 
        }
    }
}
