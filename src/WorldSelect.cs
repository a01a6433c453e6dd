/*
 * Opens the level list: it plays the title music, selects the current level's button and scrolls
 * the content to it, with handlers for going back to Title or into the Shop.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WorldSelect : MonoBehaviour
{
    public GameObject ScrollViewContent;

	void Start()
	{        
        GameController.Instance.PlayTitleMusic();

        LevelSelectButton[] lsButtons = GetComponentsInChildren<LevelSelectButton>();
        // Indexes the child buttons in hierarchy order, so CurrentLevel must be below the button
        // count.
        GameObject selectedGuy = lsButtons[GameController.Instance.CurrentLevel].gameObject;
        EventSystem.current.SetSelectedGameObject(selectedGuy);

        // Takes the x of the button's parent, subtracts 300 and negates it; for example, a parent
        // at x 1000 moves the content to x -700.
        var pos = selectedGuy.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition.x;
        pos -= 300;
        ChangeScrollViewTo(-pos);
	}

	public void DisplayTotalStars( int stars)
    {
	}

	public void Back()
	{
		GameController.Instance.LoadScene("Title");
	}

	public void Shop()
	{
		GameController.Instance.LastLevelName = "World Select";
		GameController.Instance.LoadScene("Shop");
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) // escape on android
		{
			Back();
		}
	}

    void ChangeScrollViewTo(float toSpot)
    {
        RectTransform recTran = ScrollViewContent.GetComponent<RectTransform>();
         
        recTran.anchoredPosition = new Vector2(toSpot, recTran.anchoredPosition.y);

    }
}
