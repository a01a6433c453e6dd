using UnityEngine;

public class RotateOveTime : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		// One full turn every half second, repeated.
		iTween.RotateBy(this.gameObject, iTween.Hash("z", 1.0f, "looptype", iTween.LoopType.loop, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
