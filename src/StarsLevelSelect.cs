/*
 * Shows a star as earned or not by toggling the active star object, leaving the inactive star
 * object shown in both states.
 */
using UnityEngine;

public class StarsLevelSelect : MonoBehaviour {

    public GameObject ActiveStar;
    public GameObject InactiveStar;
    
	public void On()
    {
        ActiveStar.SetActive(true);
        InactiveStar.SetActive(true);
    }

    public void Off()
    {
        ActiveStar.SetActive(false);
        InactiveStar.SetActive(true);
    }
}
