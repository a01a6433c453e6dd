/*
 * Drives the level-complete panel. ShowStars picks a random praise word, sets the level title and
 * empties all three stars. LevelCompleteHasDisplayed then selects the play button and starts the
 * Star 1 animator state if any star was earned. Start1Active, Start2Active and Start3Active each
 * light one star, and the first two play the next star state only while more stars were collected,
 * so the chain stops at the earned count. The button handlers load scenes through GameController,
 * and NextButtonAction counts finished levels in PlayerPrefs to show an ad every few levels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelCompleteScreen : MonoBehaviour {

    public UILeveCompleteStar Star1;
    public UILeveCompleteStar Star2;
    public UILeveCompleteStar Star3;
    public GameObject PlayButton;
    public AdManager adManager;
    private string[] wordList = {"AWESOME!", "FANTASTIC", "BRILLIANT", "WONDERFUL", "GREAT!", "SUPER!", "WOOT!", "NICE!", "GOOD JOB", "OH YEAH!", "SWELL!"};
    private int numberOfStarsCollected;
    public Text levelCompleteText;
    public Text greatText;

    private int levelCompleteNumber;

    private Animator animator;

    public void LevelCompleteHasDisplayed(){
        AnimateStars();
        EventSystem.current.SetSelectedGameObject(PlayButton);
    }
    public void ShowStars(int starsCollected){
        string wordDisplayed = wordList [Random.Range (0, wordList.Length)];
        greatText.text = wordDisplayed;
        numberOfStarsCollected = starsCollected;
        // CurrentLevel is zero-based, so the title shows it plus one; for example, index 0 reads
        // "Level 1 Complete".
        levelCompleteNumber = GameController.Instance.CurrentLevel + 1;
        levelCompleteText.text = "Level " + levelCompleteNumber + " Complete";
        Star1.SetEmpty ();
        Star2.SetEmpty ();
        Star3.SetEmpty ();
    }

    void AnimateStars(){
        if(numberOfStarsCollected>0){
            // The animator is assigned only here, when at least one star was collected.
            // Start1Active and Start2Active use it to play the following state.
            animator = GetComponent<Animator> ();
            animator.Play ("Star 1");
        }
    }

    public void Start1Active(){
        Star1.activeStar.SetActive (true);
        if(numberOfStarsCollected>1){
            animator.Play ("Star 2");
        }
    }

    public void Start2Active(){
        Star2.activeStar.SetActive (true);
        if(numberOfStarsCollected>2){
            animator.Play ("Star 3");
        }
    }

    public void Start3Active(){
        Star3.activeStar.SetActive (true);
    }

    public void NextButtonAction(){
        int levelToShowAdvertisement = 5;
        // The counter value from before this tap decides whether an ad plays. With an empty store,
        // taps one to five store 1 to 5. The sixth tap reads 5, resets the counter to 0 and shows
        // the ad.
        int lvl = PlayerPrefs.GetInt ("levelsPlayed");
        PlayerPrefs.SetInt ("levelsPlayed", ( lvl+ 1));
        PlayerPrefs.Save ();
        if(lvl>=levelToShowAdvertisement)
        {
            PlayerPrefs.SetInt ("levelsPlayed", (0));
            PlayerPrefs.Save ();
            // On the ad path the level is advanced in DoneWithAd, after the ad reports completion,
            // instead of in NextLevel.
            adManager.adCompleteDelegate = DoneWithAd;
            GameController.Instance.ShowLoadingScreen ();
            adManager.ShowAd ();
        }else{
            NextLevel ();
        }
    }

    void DoneWithAd()
    {
        if(GameController.Instance.CurrentLevel < SaveLoadController.NumberOfLevels)
        {
            GameController.Instance.CurrentLevel++;
        }
        GameController.Instance.DoneShowingAd ();
    }

    public void NextLevel(){
        // The level advances only while below NumberOfLevels. Otherwise Level Select is loaded
        // instead of reloading the Level scene.
        if(GameController.Instance.CurrentLevel < SaveLoadController.NumberOfLevels)
        {
            GameController.Instance.CurrentLevel++;
        }else{
            GameController.Instance.LoadScene ("Level Select");
            return;
        }

        GameController.Instance.LoadScene ("Level");
    }

    public void LevelSelect(){
        GameController.Instance.LoadScene ("Level Select");
    }

    public void MainMenu(){
        GameController.Instance.LoadScene ("Title");
    }

    public void GoToLevelSelect(){
        GameController.Instance.LoadScene ("Level Select");
    }

    public void GoToShop(){
        GameController.Instance.LastLevelName = "World Select";
        GameController.Instance.LoadScene ("Shop");
    }

    public void ReplayLevel(){
        GameController.Instance.LoadScene ("Level");
    }

    public void PlayLevelCompleteSound(){
        GetComponent<AudioSource> ().Play ();
    }

    public void ReviewGame()
    {
        GameController.Instance.ReviewGame ();
    }

    public void Tweet(){

        string url = "http://twitter.com/intent/tweet";
        string language = "en";
        string message = "I beat level " + levelCompleteNumber + " in Yarn!  Can you? - @ExampleGameAccount - http://games.example/yarn";


        // The message and language are URL-escaped, so spaces and punctuation survive in the query
        // string.
        Application.OpenURL (url + "?text="  + WWW.EscapeURL (message) 
            + "&lang="     + WWW.EscapeURL(language));

    }
}
