/*
 * A grid tile that flips between two Image colors each time ToggleTile is called, tracking its
 * state in tileActive.
 */
using UnityEngine;
using UnityEngine.UI;

public class TileButton : MonoBehaviour {

    public Vector2 tilePosition;
    public bool tileActive;
    public Color activeColor;
    public Color deactiveColor;

	// Use this for initialization
	void Start () {

        // Start always shows the inactive color, even if tileActive was set true beforehand.
        GetComponent<Image>().color = deactiveColor;
	}
    
    public void ToggleTile()
    {
        Debug.Log(tilePosition);
        if(tileActive) 
            Deactivate();
        else 
            Activate();

        // The flag flips after the color change, so it records the state just shown.
        tileActive = !tileActive;
    }

    void Activate()
    {
        GetComponent<Image>().color = activeColor;
    }

    void Deactivate()
    {
        GetComponent<Image>().color = deactiveColor;
    }
}
