/*
 * A persistent singleton that holds game-wide state and services. Awake claims the static
 * instance, sets up the vibration preference and survives scene loads. Start upgrades saved data
 * according to a stored Version number and loads the level list. It then creates the loading
 * screen and four music players, which are kept alive across scenes. Music is switched by changing
 * volumes, and scenes load through a coroutine that shows the loading screen and lasts at least
 * MinLoadingTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class GameController : MonoBehaviour {
    /// <summary>
    /// Set only by the first Awake; it is read through Instance.
    /// </summary>
    private static GameController instance;

    public string sceneNameToLoad;

    public GameObject GameMusic;
    public GameObject World1Music;
    public GameObject World2Music;
    public GameObject World3Music;

    GameObject gameMusic;

    GameObject world1Music;
    GameObject world2Music;
    GameObject world3Music;

    public int CurrentLevel;

    public int TestLevel;

    public bool vibrate;

    public int DoodleCostume;

    public AudioSource audioSource;

    public float WorldScrollViewOffset;

    public bool ShowGameUnlock;
    public bool GameIsUnlocked;

    [SerializeField] private LoadingScreen LoadingScreen;
    [SerializeField] private float MinLoadingTime;

    public string LastLevelName = "Level Select";

    /// <summary>
    /// The volume given to whichever track is meant to be heard; the other tracks are set to 0.
    /// </summary>
    private float musicVolume = 0.5f; 

    public static GameController Instance { get { return instance; } }

    public void setTestLevel(int lvl) {
        // Writes to the singleton, which may be a different object from the one this method is
        // called on.
        GameController.instance.TestLevel = lvl;
    }

    void Awake() {
        if (!instance) {
            instance = this;

            // GetInt returns 0 for a missing key, so vibration is turned on by default only on
            // first run, and a later user choice is kept.
            if (PlayerPrefs.GetInt("VIBRATE_SET") == 0) {
                PlayerPrefs.SetInt("VIBRATE", 1);
                PlayerPrefs.SetInt("VIBRATE_SET", 1);
            }

            instance.vibrate = PlayerPrefs.GetInt("VIBRATE") > 0;

            DontDestroyOnLoad(gameObject);

            int shouldLoadLevel = PlayerPrefs.GetInt("LevelShouldRepeat");

            // Only in the editor, and only when LevelShouldRepeat is 1, CurrentLevel is restored
            // from the saved TestLevel.
            if (Application.isEditor && shouldLoadLevel == 1) {
                instance.CurrentLevel = PlayerPrefs.GetInt("TestLevel");
            }
        }
        else if (instance != this) {
            // Destroy(this) removes only this component; its GameObject stays in the scene.
            Destroy(this);
        }
    }

    void Start() {
        // A missing key reads as 0, which runs both migrations: Reset, then Update, ending at
        // version 2. Data stored at version 1 runs only Update.
        float version = PlayerPrefs.GetFloat("Version");

        if (version < 1) {
            Debug.Log ("Loaded new levels");

            PlayerPrefs.SetFloat("Version", 1);
            SaveLoadController.Reset();
        }

        if (version < 2) {
            Debug.Log ("Loaded new levels");

            PlayerPrefs.SetFloat("Version", 2);
            SaveLoadController.Update();
        }

        PlayerPrefs.Save();

        Debug.Log("Loading Levels");
        SaveLoadController.Load ();
        // Level 30 is unlocked whenever level 29 is, so savedLevels must have at least 31 entries.
        if (!SaveLoadController.savedLevels [29].isLocked) {
            SaveLoadController.savedLevels [30].isLocked = false;
        }

        // The serialized prefab reference is replaced by a live instance. It is parented here so
        // that it survives scene loads along with this object.
        LoadingScreen = Instantiate(LoadingScreen);
        LoadingScreen.gameObject.transform.SetParent(transform);

        // All four tracks exist at once and are never stopped here; PlayTitleMusic and
        // PlayLevelMusic pick the audible one by volume.
        gameMusic = Instantiate(GameMusic);
        world1Music = Instantiate(World1Music);
        world2Music = Instantiate(World2Music);
        world3Music = Instantiate(World3Music);

        DontDestroyOnLoad(gameMusic);
        DontDestroyOnLoad(world1Music);
        DontDestroyOnLoad(world2Music);
        DontDestroyOnLoad(world3Music);

        instance.audioSource = GetComponent<AudioSource>();
    }
    
    public void ReviewGame() {
        string reviewAppLink = "http://studio.example/app/review";
        string evt = "reviewApp";
        Dictionary<string,object> parameters = new Dictionary<string, object>();
        parameters.Add("reviewLink", reviewAppLink);
        Analytics.CustomEvent(evt, parameters);
        Application.OpenURL(reviewAppLink);
    }

    public void Contact() {
        string email = "contact@studio.example";
        string subject = MyEscapeURL("Yarn Contact");
        string body = MyEscapeURL("Hello!\n\nI'd like to provide some feedback on Yarn (1.0):");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL (string url)
    {
        // EscapeURL encodes spaces as "+", which mailto links do not decode, so they become "%20":
        // "Yarn Contact" turns into "Yarn%20Contact".
        return WWW.EscapeURL(url).Replace("+","%20");
    }

    public void PlayTitleMusic() {
        gameMusic.GetComponent<AudioSource>().volume = musicVolume;
        world1Music.GetComponent<AudioSource>().volume = 0;
        world2Music.GetComponent<AudioSource>().volume = 0;
        world3Music.GetComponent<AudioSource>().volume = 0;
    }

    public void PlayLevelMusic() {
        gameMusic.GetComponent<AudioSource>().volume = 0;
        world1Music.GetComponent<AudioSource>().volume = 0;
        world2Music.GetComponent<AudioSource>().volume = 0;
        world3Music.GetComponent<AudioSource>().volume = 0;

        // Levels 0 to 9 use world 1 music, 10 to 19 use world 2 and every other level uses world
        // 3; for example, CurrentLevel 15 plays world 2.
        if (instance.CurrentLevel < 10) {
            world1Music.GetComponent<AudioSource>().volume = musicVolume;
        }
        else if(instance.CurrentLevel < 20) {
             world2Music.GetComponent<AudioSource>().volume = musicVolume;
        }
        else {
             world3Music.GetComponent<AudioSource>().volume = musicVolume;
        }
    }

    public void ChangeMusic(AudioClip clip) {
        // Changes the clip on the title track only and restarts it; its volume is left as it was.
        AudioSource musicPlayer = gameMusic.GetComponent<AudioSource>();
        musicPlayer.clip = clip;
        musicPlayer.Play();
    }
        
    public void LoadScene(string sceneName) {
        instance.sceneNameToLoad = sceneName;
        // The scene name is stored on the singleton, but the coroutine runs on the component this
        // method is called on.
        StartCoroutine(instance.LoadSceneAsync(sceneName));
    }

    private void OnLevelWasLoaded(int index) {
        // Once a new scene is in, the loading screen is taken down only if it is currently
        // showing.
        if (LoadingScreen.gameObject.activeInHierarchy) {
            StartCoroutine(LoadingScreen.ExitLoadingScreen());
        }
    }

    public IEnumerator LoadSceneAsync(string sceneName) {
        // Time.time stops while timeScale is 0, so resetting it keeps the minimum-time wait below
        // from stalling after a paused scene.
        Time.timeScale = 1;
        yield return StartCoroutine(LoadingScreen.EnterLoadingScreen());

        // The clock starts after the enter animation, so the load plus the wait last at least
        // MinLoadingTime: with 2 seconds and a 0.5-second load, the loop waits 1.5 seconds more.
        float endTime = Time.time + MinLoadingTime;

        yield return SceneManager.LoadSceneAsync(sceneName);

        while (Time.time < endTime) {
            yield return null;
        }
    }

    public void ShowLoadingScreen() {
        StartCoroutine(LoadingScreen.EnterLoadingScreen());
    }

    public void DoneShowingAd() {
        StartCoroutine(DoneWithAd());
    }

    /// <summary>
    /// Loads the "Level" scene with the same minimum duration but without entering the loading
    /// screen first.
    /// </summary>
    public IEnumerator DoneWithAd() {
        float endTime = Time.time + MinLoadingTime;
        yield return SceneManager.LoadSceneAsync("Level");

        while (Time.time < endTime) {
            yield return null;
        }
    }

    public void UnlockLevels(string unlock) {
        Debug.Log ("URL ACTION: Levels Unlocked");

        // The unlock flag is saved at once, so it persists even if the app is closed right away.
        PlayerPrefs.SetInt("UNLOCK_LEVELS", 1);
        PlayerPrefs.Save();
    }
}
