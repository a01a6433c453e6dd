/*
 * DoneAnimating destroys this object and ignores both of its arguments.
 */
using UnityEngine;

public class DestroyExplosionAfterAnimation : MonoBehaviour {

	void Start () {
	}
	
	public void DoneAnimating(tk2dAnimatedSprite sprite, int someInt)
	{
		Destroy(gameObject);
	}
}
