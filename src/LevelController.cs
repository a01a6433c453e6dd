/*
 * Runs one level scene. Start reads the current level index from GameController, takes that
 * level's save record from SaveLoadController and has the LevelBuilder generate it. LoadLevel,
 * which Replay also uses, clears the record's temporary star count and the HUD stars and shows the
 * tap-to-begin canvas before rebuilding. When CatDestroyed removes the last entry from catList,
 * LevelComplete unlocks this level and the next, keeps the better star count and saves. Half a
 * second later it either opens the level-complete panel or loads the game-complete scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour {

    public GameObject[] Cats;
    public GameObject LevelCompleteScreen;
    public GameObject WorldCompleteScreen;
    public LevelHud levelHud;
    private List<GameObject> spawnPoints;
    private List<GameObject> catList;
    private Level level;
    private int worldNumber;
    private int levelNumber;
    private int levelIndex;
    public LevelBuilder levelBuilder;
    public GameObject TapToBeginCanvas;
    private GameObject tapToBeginCanvas;


    void Start(){
        GameController.Instance.PlayLevelMusic ();
        catList = new List<GameObject>();
        // Restores normal time, since the HUD's pause panel sets timeScale to 0.
        Time.timeScale = 1f;
        
        levelNumber = GameController.Instance.CurrentLevel;
        level = SaveLoadController.savedLevels[levelNumber];
        levelIndex = levelNumber;
        LoadLevel (levelIndex);

    }

    private void LoadLevel(int levelToLoad){
        level.tempScore = 0;
        levelHud.ResetStars ();
        TapToBeginCanvas.SetActive (true);

		Debug.Log ("LoadLevel Called");

        levelBuilder.GenerateItems (levelToLoad);
    }

    public void DelayedReplay(){
        // Invoke finds Replay by its name as a string and calls it 0.5 seconds later, so renaming
        // Replay breaks this call.
        this.Invoke ("Replay", .5f);
    }

    public void Replay(){
        LoadLevel (levelIndex);
    }

    public void CatDestroyed(GameObject catToRemove){
        catList.Remove (catToRemove);
        if(catList.Count == 0){
            LevelComplete ();
        }
    }

    private void UnlockLevel(int nextLevel)
    {
        // Indices past the last saved level are ignored, so finishing the final level unlocks
        // nothing further.
        if(nextLevel<SaveLoadController.savedLevels.Count)
        {
            Level nextLevelToUnlock = SaveLoadController.savedLevels [nextLevel];
            nextLevelToUnlock.isLocked = false;
        }
    }

    public void LevelComplete(){
        level.isLocked = false;
        UnlockLevel (GameController.Instance.CurrentLevel + 1);
        // The saved star count only ever rises: a replay scoring 1 where 3 were saved keeps 3.
        if(level.tempScore>level.collectedStars)
        {
            level.collectedStars = level.tempScore;
        }
        SaveLoadController.Save ();

        // Example: with 20 saved levels, index 18 shows the panel, and index 19, the last one,
        // loads the game-complete scene.
        if (GameController.Instance.CurrentLevel + 1 < SaveLoadController.savedLevels.Count) {
            Invoke ("ShowLevelComplete",0.5f);
        }else{
            Invoke ("ShowGameComplete",0.5f);
        }
    }

    void ShowLevelComplete(){
        
        this.LevelCompleteScreen.SetActive (true);
        this.LevelCompleteScreen.GetComponent<LevelCompleteScreen> ().ShowStars(level.tempScore);
        this.LevelCompleteScreen.GetComponent<Animator> ().Play ("LevelCompleteOpen");
    }

    void ShowGameComplete(){
        GameController.Instance.LoadScene ("Game Complete");
    }
}
