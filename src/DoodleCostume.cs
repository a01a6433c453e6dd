/*
 * Shows Eyes only when GameController.Instance.DoodleCostume is 0 and hides them for any other
 * value.
 */
using UnityEngine;

public class DoodleCostume : MonoBehaviour {

	public GameObject Eyes;

	void Start () 
	{
		if( GameController.Instance.DoodleCostume == 0 )
		{
			Eyes.SetActive(true);
		}
		else
		{
			Eyes.SetActive(false);
		}
	}

	void Update () {

		
	}
}
