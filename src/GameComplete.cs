/*
 * Handlers for the end-of-game screen. It switches to title music on start, and it loads other
 * scenes or opens a review link through the GameController singleton. The Tweet handler opens a
 * tweet composer in the browser.
 */
using UnityEngine;

public class GameComplete : MonoBehaviour {
    private void Start() {
        GameController.Instance.PlayTitleMusic();
    }

    public void GoToMainMenu() {
        GameController.Instance.LoadScene("Title");
    }

    public void GoToLevelSelect() {
        GameController.Instance.LoadScene("Level Select");
    }

    public void Tweet() {
        string EncodedTweetBaseURL = "http://twitter.com/intent/tweet";
        string EncodedTweetLang = "en";
        string encodedTweetMessage = "I saved the world from Zombie Cats! - @SampleStudioHandle - http://studio.example/app";

        // The message and the language code are URL-escaped separately and joined as query
        // parameters.
        Application.OpenURL(EncodedTweetBaseURL + "?text=" + WWW.EscapeURL(encodedTweetMessage) + "&lang=" + WWW.EscapeURL(EncodedTweetLang));
    }

    public void Rate() {
        GameController.Instance.ReviewGame();
    }
}
