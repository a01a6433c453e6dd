/*
 * Keeps an arrow object visible exactly while this object's Toggle is on, checking every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaginationArrow : MonoBehaviour 
{
	public GameObject arrow;

	private Toggle toggle;

	void Start () 
	{
		// Fetched once in Start; Update needs a Toggle on the same object.
		toggle = GetComponent<Toggle>();
	}

	// Update is called once per frame
	void Update () 
	{
		if(toggle.isOn)
		{
			arrow.SetActive(true);
		}
		else
		{
			arrow.SetActive(false);
		}
	}
}
