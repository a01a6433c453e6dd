/*
 * Shows the level-select screen for one world of ten levels. On Start it works out the world from
 * GameController's CurrentLevel, shows only that world's background, and fills the "n/30" label
 * with the stars saved for that world's levels. The button methods pass scene names to
 * GameController; Shop also records this scene as the one to return to.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour 
{
	public GameObject[] LevelBGs;
	public Text totalStarText;

	public void LoadLevel (string levelNumber)
	{
		GameController.Instance.LoadScene(levelNumber);
	}

	public void Back ()
	{
		GameController.Instance.LoadScene("World Select");
	}

	public void Shop ()
	{
		GameController.Instance.LastLevelName = "Level Select";
		GameController.Instance.LoadScene("Shop");
	}

	void Start () 
	{

		GameController.Instance.PlayTitleMusic();
		// Integer division groups levels in tens, so CurrentLevel 23 gives world 2.
		int worldIndex = GameController.Instance.CurrentLevel/10;

		ActivateLevelBG(worldIndex);

		totalStarText.text = "0/30";

		int totalStars = 0;
		// Only levels in the same ten are counted. For world 2, levels 20–29 each add up to 3
		// stars, which is where the 30 total comes from.
		foreach (Level savedLevel in SaveLoadController.savedLevels)
			if (savedLevel.levelNumber / 10 == worldIndex)
				totalStars += savedLevel.collectedStars;

		totalStarText.text = totalStars + "/30";
	}

	void ActivateLevelBG (int worldIndex)
	{
		foreach(GameObject go in LevelBGs)
		{
			go.SetActive(false);
		}
		
		// worldIndex must be a valid index into LevelBGs, which holds one background per world.
		GameObject currentWorldBG = LevelBGs[worldIndex];
		currentWorldBG.SetActive(true);
	}
}
