/*
 * Sets up one level button from its level's saved progress. It lights as many of its three stars
 * as were collected and shows either the open or the locked face. For an open level, it wires the
 * click to store the level number in GameController and load the shared Level scene. A locked
 * button gets no click handler and loses its sound components.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectButton : MonoBehaviour 
{
	public int levelNumber;
	public Text levelLabel;
	private int numberOfStars;
	public GameObject offButton;
	public GameObject onButton;

	public StarsLevelSelect[] stars;

	void Start () 
	{

		// Indexes savedLevels by position, so entry i must be level i, which is how
		// SaveLoadController.Reset builds the list.
		Level thisLevel = SaveLoadController.savedLevels[levelNumber];

		// levelNumber is zero-based; the label shows it one-based.
		levelLabel.text = (levelNumber + 1).ToString();

		for(int i=0;i<3;i++)
		{
			StarsLevelSelect currentStar = stars[i];

			// With collectedStars 2, stars 0 and 1 turn on and star 2 turns off.
			if(i<thisLevel.collectedStars)
			{
				currentStar.On();
			}
			else
			{
				currentStar.Off();
			}
		}

		// The first level opens whatever its saved lock flag says.
		if(levelNumber == 0)
		{
			OpenLevel();
		}
		else if(levelNumber == 0 && thisLevel.isLocked == false)
		{
			OpenLevel();
		}
		else if(thisLevel.isLocked == false)
		{
			OpenLevel();
		}
		else
		{
			LockedLevel();
		}
	}

	void OpenLevel()
	{
		onButton.SetActive(true);
		offButton.SetActive(false);

		Button button = GetComponent<Button>();
		
		// Start runs once, so the listener is added only once.
		button.onClick.AddListener(() => LoadLevel());
	}

	void LockedLevel()
	{
		onButton.SetActive(false);
		offButton.SetActive(true);

		// Removing these components takes the click feedback away from a locked button.
		Destroy(GetComponent<TitleButton>());
		Destroy(GetComponent<UIButtonSound>());
		Destroy(GetComponent<AudioSource>());


	}

	void LoadLevel () {

		GameController.Instance.CurrentLevel = levelNumber;
		GameController.Instance.LoadScene("Level");
	}

	void Update () 
	{
	
	}
}
