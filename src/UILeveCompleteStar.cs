/*
 * Shows one level-complete star as collected or empty by showing exactly one of its two star
 * objects.
 */
using UnityEngine;

public class UILeveCompleteStar : MonoBehaviour
{
	public GameObject activeStar;
	public GameObject inactiveStar;

	public void SetCollected()
	{
		activeStar.SetActive (true);
		inactiveStar.SetActive (false);
	}

	public void SetEmpty()
	{
		activeStar.SetActive (false);
		inactiveStar.SetActive (true);
	}
}
