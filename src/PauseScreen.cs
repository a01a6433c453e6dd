/*
 * Drives the pause overlay. Start fills in the level label and three share messages. The buttons
 * close the overlay through its Animator, restore normal time, reload the level, leave for other
 * scenes, or open a tweet page with a random message. Closing takes two steps: Close plays the
 * close animation, and CloseComplete restores Time.timeScale and hides the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PauseScreen : MonoBehaviour
{
	public Text levelText;

    private Animator animator;

	private string[] tweets;

    void Start()
    {
        animator = GetComponent<Animator>();

		// CurrentLevel is zero-based, so level index 4 shows as "Level 5".
		levelText.text = "Level " + (GameController.Instance.CurrentLevel+1).ToString();

		tweets = new string[3];
		tweets[0] = "Zombie cats are invading!!  Have no fear, Yarn is here! - @ZombieCatHero - http://studio.example/play";
		tweets[1] = "Doodle the hero is protecting the world from zombie cats! Check out Yarn - @ZombieCatHero - http://studio.example/play";
		tweets[2] = "What should you do when you see a zombie cat?!  Throw yarn at it of course! - @ZombieCatHero - http://studio.example/play";
    }

    /// <summary>
    /// Sets time back to normal speed before hiding, so play can resume.
    /// </summary>
    public void CloseComplete()
    {
        Time.timeScale = 1.0f;
        gameObject.SetActive(false);
    }

    public void ReviewGame()
    {
        GameController.Instance.ReviewGame();
    }

    public void Close()
    {
        animator.Play("Pause Screen Close");
    }

    public void PauseScreenIsVisible()
    {

    }

    public void Replay()
    {
        // Starts the close animation, restores time immediately and loads the Level scene with
        // CurrentLevel unchanged.
        Close();
        Time.timeScale = 1.0f;
        GameController.Instance.LoadScene("Level");
    }

    public void LevelSelect()
    {
        GameController.Instance.LoadScene("Level Select");
    }

    public void MainMenu()
    {
        GameController.Instance.LoadScene("Title");
    }

    public void WorldSelect()
    {
        GameController.Instance.LoadScene("World Select");
    }

	public void Tweet()
	{
		var baseURL = "http://twitter.com/intent/tweet";
		string lang = "en";  
		
		// The int overload of Random.Range excludes its maximum, so any of the three messages can
		// be picked.
		string tweet = tweets[UnityEngine.Random.Range(0,tweets.Length)];
		
		// Both values are URL-escaped so that spaces and symbols in the message survive as query
		// parameters.
		Application.OpenURL(baseURL + "?text=" + WWW.EscapeURL(tweet) + "&lang=" + WWW.EscapeURL(lang));	
	}


}
