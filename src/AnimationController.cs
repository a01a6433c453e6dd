/*
 * Component whose Start and Dance methods have empty bodies.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	void Start () {
		
	}

	public void Dance()
	{
	}
	
}
