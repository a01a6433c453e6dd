/*
 * When a Player-tagged object collides with it, this reports level completion to the
 * LevelController and destroys its own object.
 */
using UnityEngine;

public class CatDestroyed : MonoBehaviour {
	LevelController lc;

	void Start () {
		lc = GameObject.Find("LevelController").GetComponent<LevelController>();	
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if( other.gameObject.tag == "Player" )
		{
			lc.LevelComplete();

			Destroy(this.gameObject);
		}
	}
}
