/*
 * isCrushing becomes true when a Player-tagged object touches the ram and false when that contact
 * ends.
 */
using UnityEngine;

public class CrusherRam : MonoBehaviour {

	public bool isCrushing = false;

	void OnCollisionExit2D(Collision2D coll)
	{
		if( coll.gameObject.tag == "Player" )
		{
			isCrushing = false;
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if( coll.gameObject.tag == "Player" )
		{
			isCrushing = true;
		}
	}
}
