/*
 * Manages the in-level HUD: a pause panel that the Escape key or a button opens, and a row of star
 * icons that fill as stars are collected, with a different sound for each of the first three.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelHud : MonoBehaviour {

	public GameObject PauseScreen;
    public GameObject LevelController;
    public GameObject[] Stars;
    public AudioClip star1Collected;
    public AudioClip star2Collected;
    public AudioClip star3Collected;
    public FadeCanvas fadeController;

    private int starsCollected;
    private AudioSource audioSource;

	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource> ();
    }	
	public void ShowPausePanel () {
		// A timeScale of 0 stops physics and scaled time while the pause panel is open.
		Time.timeScale = 0;
		PauseScreen.SetActive (true);

		this.PauseScreen.GetComponent<Animator> ().Play ("Pause Screen Open");
	}

	public void HidePausePanel () {
		PauseScreen.SetActive (false);
	}

    public void ResetStars(){
        this.starsCollected = 0;
        foreach(GameObject star in Stars){
            star.GetComponent<StarUI> ().Off ();
        }

    }

    /// <summary>
    /// Each call plays the sound for the next star, lights the star at the current count and then
    /// increments the count. It also stores the new count as the current level's tempScore, which
    /// LevelController later compares with the saved best. Example: on the second call the count is
    /// 1, so star2Collected plays, Stars[1] turns on and tempScore becomes 2.
    /// </summary>
    public void StarCollected(){

        if (this.starsCollected == 0) {
            audioSource.PlayOneShot (this.star1Collected);
        } else if (this.starsCollected == 1) {
            audioSource.PlayOneShot (this.star2Collected);
        } else if (this.starsCollected == 2) {
            audioSource.PlayOneShot (this.star3Collected);
        }

        GameObject star = Stars [this.starsCollected];
        star.GetComponent<StarUI> ().On ();

        this.starsCollected++;
        SaveLoadController.savedLevels [GameController.Instance.CurrentLevel].tempScore = this.starsCollected;
    }

	void Update () {
        if (Input.GetKeyDown (KeyCode.Escape)) {
			ShowPausePanel();
		}
	}

}
